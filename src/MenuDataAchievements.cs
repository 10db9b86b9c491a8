/*
 * Counts player actions and unlocks achievements when a count reaches a set threshold. The
 * constructor subscribes six private handlers to named EventManager events. Each handler reads or
 * ignores its object parameter, bumps a counter and calls Achievements.Instance.UnlockAchievement
 * on an exact match. The level, satellite and one-shot methods are called directly by other code
 * instead. Every counter is a public settable property. ResubmitAll replays unlocks from the
 * stored values using at-or-above tests, so it also covers counts that never passed exactly
 * through a handler's threshold.
 */
using UnityEngine;

public class MenuDataAchievements
{
    public MenuDataAchievements()
    {
		// Subscription happens only while an EventManager exists; otherwise the counters change
		// only through the public methods and setters.
		if (EventManager.IsValid)
		{
			EventManager.Get().Add("MissileFired", MissileFired);
			EventManager.Get().Add("TargetHit", TargetHit);
			EventManager.Get().Add("EnemyDestroyed", EnemyDestroyed);
			EventManager.Get().Add("UpdatePlayerStars", UpdatePlayerStars);
			EventManager.Get().Add("UnlockedShip", UnlockedShip);
			EventManager.Get().Add("PurchasedUpgrade", PurchasedUpgrade);
		}
    }

	#region Level Advancement
	/// <summary>
	/// Highest level index recorded by UpdateMaxLevelReached, compared against the indices 4, 19
	/// and 29 rather than level counts.
	/// </summary>
	public int MaxLevelCompleted
	{
		get;
		set;
	}
	#endregion

	#region Satellites
	/// <summary>
	/// Per-satellite use counts; CheckSSAchievements reads all three together, so each use method
	/// bumps its own counter before running the check.
	/// </summary>
	public int ReloadSSUses
	{
		get;
		set;
	}

	public int EmpSSUses
	{
		get;
		set;
	}

	public int HyperTimeSSUses
	{
		get;
		set;
	}

	/// <summary>
	/// One-shot flags that make Reloaded3Secondaries and Destroyed15EnemiesWithEMP unlock at most
	/// once each and let ResubmitAll replay them.
	/// </summary>
	public bool HasReloaded3Secondaries
	{
		get;
		set;
	}

	public bool TookDown15MissilesWithEMP
	{
		get;
		set;
	}
	#endregion

	#region Unlocks
	/// <summary>
	/// Ship unlock counts split by the boolean sent with the UnlockedShip event; their sum drives
	/// the Unlock8Ships check.
	/// </summary>
	public int PrimaryShipsUnlocked
	{
		get;
		set;
	}

	public int SecondaryShipsUnlocked
	{
		get;
		set;
	}

	public int UpgradesUnlocked
	{
		get;
		set;
	}
	#endregion

	#region Misc Achievements
	public int MissilesFired
	{
		get;
		set;
	}

	public int TargetsHit
	{
		get;
		set;
	}

	/// <summary>
	/// Last star total reported to UpdatePlayerStars, kept so the next report can tell which
	/// thresholds were newly crossed.
	/// </summary>
	public int StarsEarned
	{
		get;
		set;
	}
	#endregion

	#region Kills
	/// <summary>
	/// Kill counters fed by EnemyDestroyed; the _NEW variants of an enemy type share the same
	/// counter as the plain type.
	/// </summary>
	public int FrogfootKilled
	{
		get;
		set;
	}

	public int SkyhawkKilled
	{
		get;
		set;
	}

	public int FlankerKilled
	{
		get;
		set;
	}

	public int HindKilled
	{
		get;
		set;
	}

	public int CruiseMissileKilled
	{
		get;
		set;
	}

	public int BoghammerKilled
	{
		get;
		set;
	}
	#endregion

	/// <summary>
	/// Each purchase counts once; only the first one unlocks, and later purchases just grow the
	/// count.
	/// </summary>
	private void PurchasedUpgrade(object param)
	{
		++UpgradesUnlocked;
		if (UpgradesUnlocked == 1)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.UnlockUpgrade);
		}
	}

	/// <summary>
	/// The event parameter must be a boxed bool, true for a primary ship; any other boxed type
	/// throws InvalidCastException on unboxing. A primary unlock checks the counts 1 and 3, a
	/// secondary unlock the counts 1 and 4.
	/// </summary>
	private void UnlockedShip(object param)
	{
		bool bPrimary = (bool)param;
		if (bPrimary)
		{
			++PrimaryShipsUnlocked;
			if (PrimaryShipsUnlocked == 1)
			{
				Achievements.Instance.UnlockAchievement(AchievementType.UnlockPrimary);
			}
			if (PrimaryShipsUnlocked == 3)
			{
				Achievements.Instance.UnlockAchievement(AchievementType.Unlock4Primaries);
			}
		}
		else
		{
			++SecondaryShipsUnlocked;
			if (SecondaryShipsUnlocked == 1)
			{
				Achievements.Instance.UnlockAchievement(AchievementType.UnlockSecondary);
			}
			if (SecondaryShipsUnlocked == 4)
			{
				Achievements.Instance.UnlockAchievement(AchievementType.Unlock4Secondaries);
			}
		}
		// Checked after either branch, so whichever unlock brings the combined total to 7 fires
		// it, e.g. three primaries plus a fourth secondary.
		if ((PrimaryShipsUnlocked + SecondaryShipsUnlocked) == 7)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Unlock8Ships);
		}
	}

	/// <summary>
	/// The parameter is the new star total, not an increment. Comparing the old StarsEarned with it
	/// fires every threshold crossed in one step: going from 8 to 25 unlocks Earn10Stars and
	/// Earn20Stars together, while a repeated or lower total fires none.
	/// </summary>
	private void UpdatePlayerStars(object param)
	{
		int starCount = (int)param;
		if (StarsEarned < 10 && starCount >= 10)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Earn10Stars);
		}
		if (StarsEarned < 20 && starCount >= 20)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Earn20Stars);
		}
		if (StarsEarned < 30 && starCount >= 30)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Earn30Stars);
		}
		if (StarsEarned < 50 && starCount >= 50)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Earn50Stars);
		}
		if (StarsEarned < 80 && starCount >= 80)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Earn80Stars);
		}
		// Stored only after all comparisons have used the old value; a lower total is stored as
		// is.
		StarsEarned = starCount;
	}

	private void EnemyDestroyed(object param)
	{
		// The parameter is a boxed int, unboxed and then cast to the enum; enemy types without a
		// case below are not counted anywhere.
		BattleGroupModel.EnemyType enemyType = (BattleGroupModel.EnemyType)(int)param;
		switch (enemyType)
		{
			case BattleGroupModel.EnemyType.Frogfoot:
			case BattleGroupModel.EnemyType.Frogfoot_NEW:
				++FrogfootKilled;
				// Exact equality fires each milestone on the single kill that reaches it; else-if
				// is enough because a count cannot equal both 500 and 1000.
				if (FrogfootKilled == 500)
				{
					Achievements.Instance.UnlockAchievement(AchievementType.Destroy500Frogfoot);
				}
				else if (FrogfootKilled == 1000)
				{
					Achievements.Instance.UnlockAchievement(AchievementType.Destroy1000Frogfoot);
				}
				break;
			case BattleGroupModel.EnemyType.Skyhawk:
				++SkyhawkKilled;
				if (SkyhawkKilled == 500)
				{
					Achievements.Instance.UnlockAchievement(AchievementType.Destroy500Skyhawk);
				}
				else if (SkyhawkKilled == 1000)
				{
					Achievements.Instance.UnlockAchievement(AchievementType.Destroy1000Skyhawk);
				}
				break;
			case BattleGroupModel.EnemyType.Flanker_NEW:
			case BattleGroupModel.EnemyType.Flanker:
				++FlankerKilled;
				if (FlankerKilled == 500)
				{
					Achievements.Instance.UnlockAchievement(AchievementType.Destroy500Flanker);
				}
				else if (FlankerKilled == 1000)
				{
					Achievements.Instance.UnlockAchievement(AchievementType.Destroy1000Flanker);
				}
				break;
			case BattleGroupModel.EnemyType.Hind:
			case BattleGroupModel.EnemyType.Hind_NEW:
				++HindKilled;
				if (HindKilled == 500)
				{
					Achievements.Instance.UnlockAchievement(AchievementType.Destroy500Hind);
				}
				else if (HindKilled == 1000)
				{
					Achievements.Instance.UnlockAchievement(AchievementType.Destroy1000Hind);
				}
				break;
			case BattleGroupModel.EnemyType.CruiseMissile:
				++CruiseMissileKilled;
				if (CruiseMissileKilled == 500)
				{
					Achievements.Instance.UnlockAchievement(AchievementType.Destroy500CruiseMissile);
				}
				else if (CruiseMissileKilled == 1000)
				{
					Achievements.Instance.UnlockAchievement(AchievementType.Destroy1000CruiseMissile);
				}
				break;
			case BattleGroupModel.EnemyType.SuicideBoghammer:
				++BoghammerKilled;
				if (BoghammerKilled == 500)
				{
					Achievements.Instance.UnlockAchievement(AchievementType.Destroy500Boghammer);
				}
				else if (BoghammerKilled == 1000)
				{
					Achievements.Instance.UnlockAchievement(AchievementType.Destroy1000Boghammer);
				}
				break;
		}
	}

	private void TargetHit(object param)
	{
		++TargetsHit;
		// Equality tests fire once, as the count passes through 1000 and again at 10000;
		// ResubmitAll uses at-or-above tests instead.
		if (TargetsHit == 1000)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Hit1000Targets);
		}
		if (TargetsHit == 10000)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Hit10000Targets);
		}
	}

	private void MissileFired(object param)
	{
		++MissilesFired;
		if (MissilesFired == 1000)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Fire1000Missiles);
		}
		if (MissilesFired == 10000)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Fire10000Missiles);
		}
	}

	#region Level Advancement
	/// <summary>
	/// A lower index is ignored, but an equal one passes, so completing index 4, 19 or 29 again
	/// calls the unlock again. Only the exact index triggers: going from 3 to 5 records 5 without
	/// CompleteLevel5 here, and ResubmitAll would unlock it later from MaxLevelCompleted.
	/// </summary>
	public void UpdateMaxLevelReached(int currentLevelIndex)
	{
		if (MaxLevelCompleted > currentLevelIndex)
		{
			return;
		}
		MaxLevelCompleted = currentLevelIndex;

		if (currentLevelIndex == 4)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.CompleteLevel5);
		}
		else if (currentLevelIndex == 19)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.CompleteLevel20);
		}
		else if (currentLevelIndex == 29)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.CompleteLevel30);
		}
	}
	#endregion

	#region Satellites
	public void UseReloadSS()
	{
		++ReloadSSUses;
		CheckSSAchievements();
	}

	public void UseEmpSS()
	{
		++EmpSSUses;
		CheckSSAchievements();
	}

	public void UseHyperTimeSS()
	{
		++HyperTimeSSUses;
		CheckSSAchievements();
	}

	/// <summary>
	/// Runs after every use. Once all three counters are positive, UseAll3Satellites is requested
	/// again on each further use. UseSatellites10Times fires only on the use that makes the sum
	/// exactly 10.
	/// </summary>
	public void CheckSSAchievements()
	{
		if (ReloadSSUses > 0 && EmpSSUses > 0 && HyperTimeSSUses > 0)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.UseAll3Satellites);
		}
		if ((ReloadSSUses + EmpSSUses + HyperTimeSSUses) == 10)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.UseSatellites10Times);
		}
	}

	internal void Reloaded3Secondaries()
	{
		// The flag is set after the unlock call, so later calls do nothing, and ResubmitAll
		// replays the unlock from the flag.
		if (HasReloaded3Secondaries == false)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Reload3Secondaries);
			HasReloaded3Secondaries = true;
		}
	}

	internal void Destroyed15EnemiesWithEMP()
	{
		if (TookDown15MissilesWithEMP == false)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Destroy15MissilesWithEMP);
			TookDown15MissilesWithEMP = true;
		}
	}
	#endregion

	#region Achievements Resubmission
	/// <summary>
	/// Resubmits all unlocked achievements in sequence.
	/// </summary>
	internal void ResubmitAll()
	{
		// Level Advancement
		if (MaxLevelCompleted >= 4)
		{
			// At-or-above tests mean a MaxLevelCompleted of 25 resubmits CompleteLevel5 and
			// CompleteLevel20 but not CompleteLevel30.
			Achievements.Instance.UnlockAchievement(AchievementType.CompleteLevel5);
		}
		if (MaxLevelCompleted >= 19)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.CompleteLevel20);
		}
		if (MaxLevelCompleted >= 29)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.CompleteLevel30);
		}

		// Satellites
		if (ReloadSSUses > 0 && EmpSSUses > 0 && HyperTimeSSUses > 0)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.UseAll3Satellites);
		}
		// The sum is tested at or above 10 here, unlike the exact 10 in CheckSSAchievements, so a
		// stored total past 10 still resubmits.
		if ((ReloadSSUses + EmpSSUses + HyperTimeSSUses) >= 10)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.UseSatellites10Times);
		}
		if (HasReloaded3Secondaries == true)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Reload3Secondaries);
		}
		if (TookDown15MissilesWithEMP == true)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Destroy15MissilesWithEMP);
		}

		// Unlocks
		if (PrimaryShipsUnlocked >= 1)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.UnlockPrimary);
		}
		if (PrimaryShipsUnlocked >= 3)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Unlock4Primaries);
		}
		if (SecondaryShipsUnlocked >= 1)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.UnlockSecondary);
		}
		if (SecondaryShipsUnlocked >= 4)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Unlock4Secondaries);
		}
		// Same combined threshold of 7 as UnlockedShip, tested at or above.
		if ((PrimaryShipsUnlocked + SecondaryShipsUnlocked) >= 7)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Unlock8Ships);
		}
		if (UpgradesUnlocked >= 1)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.UnlockUpgrade);
		}

		// Misc
		if (MissilesFired >= 1000)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Fire1000Missiles);
		}
		if (MissilesFired >= 10000)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Fire10000Missiles);
		}
		if (TargetsHit >= 1000)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Hit1000Targets);
		}
		if (TargetsHit >= 10000)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Hit10000Targets);
		}
		// Star thresholds use the stored StarsEarned, so they follow the last reported total even
		// if that total dropped.
		if (StarsEarned >= 10)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Earn10Stars);
		}
		if (StarsEarned >= 20)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Earn20Stars);
		}
		if (StarsEarned >= 30)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Earn30Stars);
		}
		if (StarsEarned >= 50)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Earn50Stars);
		}
		if (StarsEarned >= 80)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Earn80Stars);
		}

		// Kills
		if (FrogfootKilled >= 500)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Destroy500Frogfoot);
		}
		if (FrogfootKilled >= 1000)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Destroy1000Frogfoot);
		}
		if (SkyhawkKilled >= 500)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Destroy500Skyhawk);
		}
		if (SkyhawkKilled >= 1000)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Destroy1000Skyhawk);
		}
		if (FlankerKilled >= 500)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Destroy500Flanker);
		}
		if (FlankerKilled >= 1000)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Destroy1000Flanker);
		}
		if (HindKilled >= 500)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Destroy500Hind);
		}
		if (HindKilled >= 1000)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Destroy1000Hind);
		}
		if (CruiseMissileKilled >= 500)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Destroy500CruiseMissile);
		}
		if (CruiseMissileKilled >= 1000)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Destroy1000CruiseMissile);
		}
		if (BoghammerKilled >= 500)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Destroy500Boghammer);
		}
		if (BoghammerKilled >= 1000)
		{
			Achievements.Instance.UnlockAchievement(AchievementType.Destroy1000Boghammer);
		}
	}
	#endregion
}
