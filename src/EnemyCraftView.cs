using BattleGroupModel;
using UnityEngine;

/// <summary>
/// The view of an enemy craft: follows its model until killed.
/// </summary>
public class EnemyCraftView : MonoBehaviour
{
	public EnemyCraft Model { get; set; }

	public void UpdatePositionFromModel(bool immediate)
	{
		if (Model == null)
		{
			return;
		}
		VectorHelpers.FollowModel(transform, Model);
	}

	public bool Kill()
	{
		Destroy(gameObject);
		return true;
	}
}
