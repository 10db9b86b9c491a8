using BattleGroupModel;
using UnityEngine;

/// <summary>
/// The view of an enemy missile: follows its model until killed.
/// </summary>
public class EnemyMissileView : MonoBehaviour
{
	public EnemyMissile Model { get; set; }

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
