/// <summary>
/// The player's progress and choices as the menus read and change them.
/// </summary>
public class MenuData
{
	public MenuData()
	{
		Settings = new MenuSettings();
		Settings.ParticleDensity = MenuValue.High;
		Settings.WaterQuality = MenuValue.High;
		Achievements = new MenuDataAchievements();
	}

	public int RespawnCount { get; set; }
	public int SoftCurrency { get; set; }
	public int LastLoseTextIndex { get; set; }
	public int LastWinTextIndex { get; set; }
	public bool EveryplayEnabled { get; set; }
	public int CurrentLevelIndex { get; set; }

	/// <summary>
	/// Levels are completed in order, so level index i is completed when i &lt; LevelsCompleted.
	/// </summary>
	public int LevelsCompleted { get; set; }

	public MenuSettings Settings { get; set; }

	public MenuDataAchievements Achievements { get; set; }
}
