/*
 * Covers save-game progression, medals, level point totals, menu ship defaults and achievements.
 * NewSave makes a fresh save from the loaded player craft data, and Complete records a percentage
 * on a named level. Achievements are reported as console lines, so Unlocks captures console output
 * while an action runs and returns the unlocked names in order; BattleTests uses it as well.
 * Trigger raises an EventManager event a given number of times, and NewAchievements resets the
 * host and fetches the event manager before building the achievements object that listens to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BattleGroupModel;
using UnityEngine;
using Xunit;

public class ProgressionTests
{
	static SaveGame NewSave()
	{
		SaveGame save = new SaveGame();
		save.CreateNewSaveGame("Player", LevelLoading.Instance.PlayerCraftDataList, new GameplayConstants(), null);
		return save;
	}

	static void Complete(SaveGame save, string level, int percent)
	{
		save.GetLevel(level).LevelComplete(percent);
	}

	internal static List<string> Unlocks(Action action)
	{
		// The console is swapped for a string writer and restored in finally, so an action that
		// throws does not leave later output going into the log.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		const string prefix = "Achievement unlocked: ";
		// Each line is trimmed before the prefix test, so a trailing '\r' is dropped. For example,
		// "Achievement unlocked: Earn10Stars\r" becomes "Earn10Stars".
		return log.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith(prefix)).Select(l => l.Substring(prefix.Length)).ToList();
	}

	static void Trigger(string eventName, object param, int times)
	{
		for (int i = 0; i < times; i++)
		{
			EventManager.Get().Trigger(eventName, param);
		}
	}

	static MenuDataAchievements NewAchievements()
	{
		Host.Reset();
		// The event manager is fetched after the reset and before the achievements object is made,
		// so it already exists at construction.
		EventManager.Get();
		return new MenuDataAchievements();
	}

	[Fact]
	public void CompletingLevelsGivesStarsUnlocksAndProgress()
	{
		Host.Reset();
		SaveGame save = NewSave();
		Assert.False(save.GetLevel("Level1Patrol").Unlocked(save.Levels));

		Complete(save, "Level1", 75);
		// 75 percent earns 3 stars, since 70 or more is the top band.
		Assert.Equal(3, save.GetLevel("Level1").HighestStars());
		Assert.True(save.IsLevelComplete("Level1"));
		Assert.True(save.GetLevel("Level1Patrol").Unlocked(save.Levels));
		Assert.False(save.GetLevel("Level2").Unlocked(save.Levels));
		// The 19 story levels at 100 percent each make a total of 1900, so one level at 75 gives
		// 75/1900.
		Assert.Equal(75f / 1900f, save.GetPercentComplete(), 5);
	}

	[Fact]
	public void SaveGameRules()
	{
		Host.Reset();
		SaveGame save = NewSave();
		Assert.Equal(0, save.GetLevel("Level2").HighestStars());
		// The star bands are: below 40 gives 1 star, 40 to 69 gives 2, and 70 and above gives 3.
		// Completing again at 0 does not lower the highest stars.
		int[] percents = { 39, 40, 69, 70 };
		int[] stars = { 1, 2, 2, 3 };
		for (int i = 0; i < percents.Length; i++)
		{
			ProgressionLevel level = new ProgressionLevel("L", null);
			level.LevelComplete(percents[i]);
			level.LevelComplete(0);
			Assert.Equal(stars[i], level.HighestStars());
		}

		// a chain: each level's prerequisite is the one before; survival levels are always open
		Complete(save, "Level1", 10);
		Complete(save, "Level1Patrol", 10);
		Assert.True(save.GetLevel("Level2").Unlocked(save.Levels));
		Assert.Equal(new[] { "Level2" }, save.GetLevel("Level2Patrol").Prequisites);
		Assert.True(save.GetLevel("SurvivalLevel2").Unlocked(save.Levels));

		// several prerequisites need three stars among them
		ProgressionLevel bonus = new ProgressionLevel("Bonus", null);
		bonus.Prequisites = new List<string> { "Level1", "Level1Patrol", "Level2" };
		// The three prerequisites need 3 stars between them. Level1 and Level1Patrol at 10 percent
		// give 1 star each, 2 in all, so Bonus stays locked until Level2 adds the third.
		Assert.False(bonus.Unlocked(save.Levels));
		Complete(save, "Level2", 10);
		Assert.True(bonus.Unlocked(save.Levels));

		// percent complete: the 19 story levels at 100 make 1, survival levels add nothing
		foreach (ProgressionLevel level in save.Levels)
		{
			level.LevelComplete(100);
		}
		// Every level is set to 100, yet the result is exactly 1, so survival levels add nothing
		// to the percentage.
		Assert.Equal(1f, save.GetPercentComplete(), 5);

		Assert.Null(save.GetShip(PlayerCraftType.None));
		Assert.True(save.GetShip(PlayerCraftType.Cyclone).Purchased);
	}

	[Fact]
	public void ShipXPUnlocksAbilitiesAtTheDataThresholds()
	{
		Host.Reset();
		SaveGame save = NewSave();
		ProgressionPlayerShip ship = save.GetShip(PlayerCraftType.Armidale);
		IPlayerCraftData data = save.GetDataForShip(PlayerCraftType.Armidale);
		Assert.Same(LevelLoading.Instance.GetPlayerCraftData(PlayerCraftType.Armidale), data);

		// One XP short of the level 1 threshold, no ability unlocks. The last XP point allows
		// exactly one unlock, and further calls at that level return false.
		ship.AwardXP(data.Level1XPUnlocksAt - 1, data);
		Assert.False(ship.UnlockAbility(1, data));
		ship.AwardXP(1, data);
		Assert.True(ship.UnlockAbility(1, data));
		Assert.False(ship.UnlockAbility(1, data));
		Assert.False(ship.UnlockAbility(0, data));
		Assert.Equal(1, ship.GetLevel());

		// This tops the XP up to exactly the level 2 threshold, whatever CurrentXP is.
		ship.AwardXP(data.Level2XPUnlocksAt - ship.CurrentXP, data);
		Assert.False(ship.UnlockAbility(2, data));
		Assert.True(ship.UnlockAbility(0, data));
		Assert.True(ship.Ability1Unlocked && ship.Ability2Unlocked);
		Assert.Equal(2, ship.GetLevel());
	}

	[Fact]
	public void MergeKeepsTheBestOfTwoSaves()
	{
		Host.Reset();
		SaveGame mine = NewSave();
		SaveGame other = NewSave();
		IPlayerCraftData data = mine.GetDataForShip(PlayerCraftType.Iowa);
		Complete(mine, "Level1", 80);
		Complete(other, "Level1", 30);
		Complete(other, "Level2", 50);
		mine.GetShip(PlayerCraftType.Iowa).AwardXP(100, data);
		other.GetShip(PlayerCraftType.Iowa).AwardXP(data.Level1XPUnlocksAt, data);
		other.GetShip(PlayerCraftType.Iowa).UnlockAbility(0, data);
		other.GetShip(PlayerCraftType.Iowa).UnlockShip();
		mine.Stats.MissilesFired = 40;
		other.Stats.MissilesFired = 10;
		other.Stats.AircraftDestroyed = 7;
		mine.Stats.MissionsComplete.Add("Level1");
		other.Stats.MissionsComplete.AddRange(new[] { "Level1", "Level2" });
		other.Medals[0].Unlocked = true;

		// Merge keeps each level's higher percentage and takes levels only the other save
		// completed. The Iowa ends with the other save's XP, its ability and its unlocked flag but
		// stays unpurchased. Stats keep the larger counts, missions are combined without repeats
		// ({Level1} with {Level1, Level2} gives 2), and medals unlocked in either save stay
		// unlocked.
		mine.Merge(other);
		Assert.Equal(80, mine.GetLevel("Level1").HighestPercentage);
		Assert.True(mine.IsLevelComplete("Level2"));
		Assert.Equal(50, mine.GetLevel("Level2").HighestPercentage);
		ProgressionPlayerShip iowa = mine.GetShip(PlayerCraftType.Iowa);
		Assert.Equal(data.Level1XPUnlocksAt, iowa.CurrentXP);
		Assert.True(iowa.Ability1Unlocked && iowa.Unlocked);
		Assert.False(iowa.Purchased);
		Assert.Equal(40, mine.Stats.MissilesFired);
		Assert.Equal(7, mine.Stats.AircraftDestroyed);
		Assert.Equal(2, mine.Stats.MissionsComplete.Count);
		Assert.True(mine.Medals[0].Unlocked);
		Assert.False(mine.Medals[1].Unlocked);
	}

	[Fact]
	public void EachMedalTypeHasItsRule()
	{
		Host.Reset();
		SaveGame save = NewSave();
		GameplayStats stats = save.Stats;
		Func<MedalType, bool> done = delegate(MedalType type)
		{
			// A fresh medal is built on each call, so completion depends only on the stats, ships
			// and levels passed in.
			return new Medal() { MedalType = type }.IsComplete(stats, save.Ships, save.Levels);
		};
		Assert.DoesNotContain(save.Medals, m => done(m.MedalType));

		stats.MissionsComplete.Add("Level1");
		Assert.True(done(MedalType.RecruitAchievement));
		stats.MissionsComplete.AddRange(Enumerable.Repeat("Level2", 18));
		stats.MissionsComplete.Add("Level5");
		Assert.True(done(MedalType.UNService));
		// Level1 plus 18 × Level2 plus Level5 make 20 entries. Removing the first leaves 19, and
		// the medal is lost.
		stats.MissionsComplete.RemoveAt(0);
		Assert.False(done(MedalType.UNService));

		// Five entries that include a repeat of Level1 are not enough; a sixth, Level5, completes
		// the medal.
		stats.MissionsCompleteIntact.AddRange(new[] { "Level1", "Level1", "Level2", "Level3", "Level4" });
		Assert.False(done(MedalType.CautiousCommander));
		stats.MissionsCompleteIntact.Add("Level5");
		Assert.True(done(MedalType.CautiousCommander));

		stats.AircraftDestroyed = 249;
		Assert.False(done(MedalType.AirDefenceRecruit));
		stats.AircraftDestroyed = 250;
		Assert.True(done(MedalType.AirDefenceRecruit));

		stats.MissilesDestroyed = 100;
		Assert.True(done(MedalType.MissileDefenderRecruit));

		// 600 missiles fired are not enough on their own; adding Level4 to the completed missions
		// completes the medal.
		stats.MissilesFired = 600;
		Assert.False(done(MedalType.CombatVeteran));
		stats.MissionsComplete.Add("Level4");
		Assert.True(done(MedalType.CombatVeteran));

		stats.LandDestroyed = 50;
		stats.ShipsDestroyed = 40;
		stats.SubmergedDestroyed = 9;
		// Land and ship kills alone fail; the medal needs 10 submerged kills and Level3 among the
		// completed missions.
		Assert.False(done(MedalType.SurfaceCombatant));
		stats.SubmergedDestroyed = 10;
		Assert.False(done(MedalType.SurfaceCombatant));
		stats.MissionsComplete.Add("Level3");
		Assert.True(done(MedalType.SurfaceCombatant));

		stats.TorpedosDestroyed = 49;
		Assert.False(done(MedalType.SubHunter));
		stats.TorpedosDestroyed = 50;
		Assert.True(done(MedalType.SubHunter));

		stats.ShipsUsed.AddRange(new[] { PlayerCraftType.Cyclone, PlayerCraftType.Cyclone, PlayerCraftType.Iowa });
		Assert.False(done(MedalType.ShipFamiliarization));
		stats.ShipsUsed.Add(PlayerCraftType.Armidale);
		Assert.True(done(MedalType.ShipFamiliarization));

		for (int i = 0; i < 5; i++)
		{
			ProgressionPlayerShip ship = save.Ships[i];
			// A ship without its own data uses the Cyclone's data.
			IPlayerCraftData data = save.GetDataForShip(ship.PlayerCraftType) ?? save.GetDataForShip(PlayerCraftType.Cyclone);
			ship.AwardXP(data.Level2XPUnlocksAt, data);
			ship.UnlockAbility(0, data);
			// FleetTrainer stays incomplete until the fifth ship's second ability is unlocked
			// after the loop.
			Assert.False(done(MedalType.FleetTrainer));
			ship.UnlockAbility(1, data);
		}
		Assert.True(done(MedalType.FleetTrainer));
	}

	[Fact]
	public void LevelPointsSumSpawnInfosAndPhaseCounts()
	{
		Host.Reset();
		// practice targets 2x1 + 10 Fencers by count (10 each)
		Assert.Equal(102, LevelLoading.Instance.GetProceduralData(0).GetMaxPointsForLevel());
		ProceduralEnemySpawnsData data = LevelLoading.Instance.GetProceduralData(4);
		// Pair of Frogfoots 2x8, a Skyhawk by its path's tag 5, relative (18 + 2) Frogfoots 160
		Assert.Equal(181, data.GetMaxPointsForLevel());
		// Pair of Fencers 20 + (6 + 1) Fencers; Vee 30 + 9 * 1.5 Fencers; Vee of Skyhawks 15 + 6 / 2 pairs
		Assert.Equal(90, LevelLoading.Instance.GetProceduralData(1).GetMaxPointsForLevel());
		Assert.Equal(160, LevelLoading.Instance.GetProceduralData(2).GetMaxPointsForLevel());
		Assert.Equal(30, LevelLoading.Instance.GetProceduralData(3).GetMaxPointsForLevel());

		data.LevelInfo.SpawnInfos[0].DontCountTowardsScore = true;
		// Dropping the first spawn info, the pair of Frogfoots worth 2 × 8 = 16, takes 181 down to
		// 165.
		Assert.Equal(165, data.GetMaxPointsForLevel());
		data.LevelInfo.SpawnInfos[0].DontCountTowardsScore = false;

		// An empty formation name is the Default formation: with a two-craft Default, 6 relative Skyhawks are 3 units.
		data = LevelLoading.Instance.GetProceduralData(3);
		List<NamedFormation> formations = data.NamedFormations.Formations;
		// Default borrows the positions of the formation at index 1, and the formation at index 2
		// is kept alongside it. The original name "Pair" is restored at the end of the test.
		data.NamedFormations = new NamedFormations { Formations = new List<NamedFormation> { formations[2], new NamedFormation { Name = "Default", Positions = formations[1].Positions } } };
		data.LevelInfo.Phases[0].UnitCounts[0].FormationName = "";
		Assert.Equal(30, data.GetMaxPointsForLevel());
		data.LevelInfo.Phases[0].UnitCounts[0].FormationName = "Pair";
	}

	[Fact]
	public void DebugTextShowsLevelPointsOnStartGame()
	{
		Host.Reset();
		new GameObject("Menu").AddComponent<Menu>().Data.CurrentLevelIndex = 1;
		GameObject debug = new GameObject("Debug");
		UILabel label = debug.AddComponent<UILabel>();
		debug.AddComponent<MenuDebugText>().totalEnemiesLabel = label;

		EventManager.Get().Trigger("StartGame", null);
		// Level index 1 is the level whose points total 90 in the test above.
		Assert.Equal("LEVEL POINTS: 90", label.text);

		Menu.Instance.Data.CurrentLevelIndex = 0;
		debug.SetActive(false);
		EventManager.Get().Trigger("StartGame", null);
		// While the debug object is inactive the label keeps 90, although index 0 would give 102.
		Assert.Equal("LEVEL POINTS: 90", label.text);
	}

	[Fact]
	public void MenuDefaultsHoldTheNineShipsWithTheirCosts()
	{
		Host.Reset();
		MenuDataDefaults defaults = new GameObject("Defaults").AddComponent<MenuDataDefaults>();
		Assert.Equal(new[] { "Cyclone", "Ticonderoga", "Arsenal", "Huchuan", "Armidale", "Iowa", "Invincible", "OliverHazardPerry", "Type209" }, defaults.shipData.Select(s => s.name));
		MenuDataDefaults.ShipData ticonderoga = defaults.shipData[1];
		Assert.Equal(6000, ticonderoga.softCurrencyCost);
		Assert.Equal(400, ticonderoga.steamCost);
		Assert.Equal(new[] { 80, 100, 120, 140, 160, 180, 200, 220, 240, 260 }, ticonderoga.healthCost);
		Assert.Equal(new[] { 100, 150, 200, 250, 300, 350, 400, 450, 500, 550 }, ticonderoga.ammoCost);
		// Every one of the nine ships lists exactly 10 single ammo costs.
		Assert.All(defaults.shipData, s => Assert.Equal(10, s.singleAmmoCost.Count));
	}

	[Fact]
	public void AchievementEventRules()
	{
		MenuDataAchievements achievements = NewAchievements();
		// One call can unlock two achievements, reported in threshold order.
		Assert.Equal(new[] { "Fire1000Missiles", "Fire10000Missiles" }, Unlocks(delegate { Trigger("MissileFired", null, 10000); }));
		Assert.Equal(new[] { "Hit1000Targets", "Hit10000Targets" }, Unlocks(delegate { Trigger("TargetHit", null, 10000); }));

		// Each row holds a type fired for the first 499 kills, a type for the rest, and the name
		// suffix. Kills of both types add to one total: 499 + 1 = 500 gives the first achievement,
		// and 500 more give 1000.
		object[][] kills =
		{
			new object[] { EnemyType.Frogfoot, EnemyType.Frogfoot_NEW, "Frogfoot" },
			new object[] { EnemyType.Flanker, EnemyType.Flanker_NEW, "Flanker" },
			new object[] { EnemyType.Hind, EnemyType.Hind_NEW, "Hind" },
			new object[] { EnemyType.Skyhawk, EnemyType.Skyhawk, "Skyhawk" },
			new object[] { EnemyType.CruiseMissile, EnemyType.CruiseMissile, "CruiseMissile" },
			new object[] { EnemyType.SuicideBoghammer, EnemyType.SuicideBoghammer, "Boghammer" }
		};
		foreach (object[] kill in kills)
		{
			Assert.Empty(Unlocks(delegate { Trigger("EnemyDestroyed", (int)(EnemyType)kill[0], 499); }));
			Assert.Equal(new[] { "Destroy500" + kill[2] }, Unlocks(delegate { Trigger("EnemyDestroyed", (int)(EnemyType)kill[1], 1); }));
			Assert.Equal(new[] { "Destroy1000" + kill[2] }, Unlocks(delegate { Trigger("EnemyDestroyed", (int)(EnemyType)kill[1], 500); }));
		}
		Assert.Empty(Unlocks(delegate { Trigger("EnemyDestroyed", (int)EnemyType.Fencer, 1000); }));

		Assert.Empty(Unlocks(delegate { Trigger("UpdatePlayerStars", 9, 1); }));
		// The parameter is the star total. 25 crosses both 10 and 20, and 80 crosses 30, 50 and
		// 80.
		Assert.Equal(new[] { "Earn10Stars", "Earn20Stars" }, Unlocks(delegate { Trigger("UpdatePlayerStars", 25, 1); }));
		Assert.Equal(new[] { "Earn30Stars", "Earn50Stars", "Earn80Stars" }, Unlocks(delegate { Trigger("UpdatePlayerStars", 80, 1); }));

		// true counts primary ships and false counts secondary ones. The third primary brings
		// Unlock4Primaries, and the fourth secondary brings both Unlock4Secondaries and
		// Unlock8Ships.
		Assert.Equal(new[] { "UnlockPrimary" }, Unlocks(delegate { Trigger("UnlockedShip", true, 1); }));
		Assert.Empty(Unlocks(delegate { Trigger("UnlockedShip", true, 1); }));
		Assert.Equal(new[] { "Unlock4Primaries" }, Unlocks(delegate { Trigger("UnlockedShip", true, 1); }));
		Assert.Equal(new[] { "UnlockSecondary" }, Unlocks(delegate { Trigger("UnlockedShip", false, 1); }));
		Assert.Empty(Unlocks(delegate { Trigger("UnlockedShip", false, 2); }));
		Assert.Equal(new[] { "Unlock4Secondaries", "Unlock8Ships" }, Unlocks(delegate { Trigger("UnlockedShip", false, 1); }));
		Assert.Equal(new[] { "UnlockUpgrade" }, Unlocks(delegate { Trigger("PurchasedUpgrade", null, 2); }));

		Assert.Empty(Unlocks(delegate { achievements.UpdateMaxLevelReached(5); achievements.UpdateMaxLevelReached(4); achievements.UpdateMaxLevelReached(18); }));
		// 18 gives nothing, while 19 gives CompleteLevel20 and 29 gives CompleteLevel30.
		Assert.Equal(new[] { "CompleteLevel20", "CompleteLevel30" }, Unlocks(delegate { achievements.UpdateMaxLevelReached(19); achievements.UpdateMaxLevelReached(29); }));

		Assert.Empty(Unlocks(delegate { achievements.UseReloadSS(); achievements.UseReloadSS(); achievements.UseEmpSS(); }));
		// Using HyperTime after reload and EMP completes all three satellites, on the fourth use.
		// Five more EMP uses and one HyperTime reach ten uses in all.
		Assert.Equal(new[] { "UseAll3Satellites" }, Unlocks(achievements.UseHyperTimeSS));
		Assert.Empty(Unlocks(delegate { for (int i = 0; i < 5; i++) achievements.UseEmpSS(); }));
		Assert.Equal(new[] { "UseSatellites10Times" }, Unlocks(achievements.UseHyperTimeSS));
	}
}
