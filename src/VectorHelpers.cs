using UnityEngine;

public static class VectorHelpers
{
	/// <summary>
	/// A model position in world units, on the z = 0 plane.
	/// </summary>
	public static Vector3 ToVector3Pos(this BattleGroupModel.Vector2 v)
	{
		return new Vector3(v.X, v.Y, 0f);
	}

	/// <summary>
	/// Places a view at its model's position and turns its right axis along the model's forward;
	/// a zero forward keeps the current rotation.
	/// </summary>
	public static void FollowModel(Transform transform, BattleGroupModel.IGameObject model)
	{
		transform.position = model.Position.ToVector3Pos();
		BattleGroupModel.Vector2 forward = model.Forward;
		if (forward.X == 0f && forward.Y == 0f)
		{
			return;
		}
		transform.rotation = Quaternion.LookRotation(Vector3.forward, new Vector3(-forward.Y, forward.X, 0f));
	}
}
