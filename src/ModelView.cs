using BattleGroupModel;
using UnityEngine;

/// <summary>
/// What the battle views share: the view follows its model's position and forward until killed.
/// </summary>
public class ModelView<T> : MonoBehaviour where T : class, IGameObject
{
	public T Model { get; set; }

	/// <summary>
	/// Places the view at its model's position and turns its right axis along the model's forward;
	/// a zero forward keeps the current rotation.
	/// </summary>
	public void UpdatePositionFromModel(bool immediate)
	{
		if (Model == null)
		{
			return;
		}
		transform.position = Model.Position.ToVector3Pos();
		BattleGroupModel.Vector2 forward = Model.Forward;
		if (forward.X == 0f && forward.Y == 0f)
		{
			return;
		}
		transform.rotation = Quaternion.LookRotation(Vector3.forward, new Vector3(-forward.Y, forward.X, 0f));
	}

	public virtual bool Kill()
	{
		Destroy(gameObject);
		return true;
	}
}
