using BattleGroupModel;
using UnityEngine;

/// <summary>
/// The view of a player ship: follows its model and carries the hull layer sprites that turrets and
/// wakes attach to.
/// </summary>
public class PlayerCraftView : MonoBehaviour
{
	public tk2dSprite[] Sprites;
	public Material NightVisionMaterial;

	public PlayerCraft Model { get; set; }

	public PlayerCraftType CraftType
	{
		get
		{
			if (Model == null)
			{
				return PlayerCraftType.None;
			}
			return Model.PlayerCraftType;
		}
	}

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
