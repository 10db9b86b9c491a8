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
}
