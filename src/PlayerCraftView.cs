using BattleGroupModel;
using UnityEngine;

/// <summary>
/// The view of a player ship: follows its model and carries the hull layer sprites that turrets and
/// wakes attach to.
/// </summary>
public class PlayerCraftView : ModelView<PlayerCraft>
{
	public tk2dSprite[] Sprites;
	public Material NightVisionMaterial;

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
}
