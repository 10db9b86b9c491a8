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

	/// <summary>
	/// The ship sinks: its water effects and wakes fade out for a second before the view goes.
	/// </summary>
	public override bool Kill()
	{
		WaterEnginesCreator water = GetComponentInChildren<WaterEnginesCreator>();
		if (water != null)
		{
			water.Sinking = true;
		}
		Destroy(gameObject, 1f);
		return true;
	}
}
