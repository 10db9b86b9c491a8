using BattleGroupModel;
using UnityEngine;

/// <summary>
/// The land of the level being played: its tile set and whether it is seen through night vision.
/// </summary>
public class LandCreator : MonoBehaviour
{
	public static bool IsNightVision
	{
		get
		{
			ProceduralLevelInfo level = CurrentLevel();
			return level != null && level.IsNightVision;
		}
	}

	public TileSet TileSet
	{
		get
		{
			ProceduralLevelInfo level = CurrentLevel();
			return level == null ? TileSet.Tropical : level.TileSet;
		}
	}

	private static ProceduralLevelInfo CurrentLevel()
	{
		if (GameWorldView.GameWorldStatic == null)
		{
			return null;
		}
		return LevelLoading.Instance.GetLevel(GameWorldView.GameWorldStatic.LevelIndex);
	}
}
