using BattleGroupModel;
using UnityEngine;

/// <summary>
/// The view of a player projectile: follows its model until killed.
/// </summary>
public class PlayerProjectileView : MonoBehaviour
{
	public PlayerProjectile Model { get; set; }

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
