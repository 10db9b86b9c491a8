/*
 * Keeps one shared Achievements component that records which achievement types are unlocked, and
 * logs each type the first time it is unlocked.
 */
using UnityEngine;
using System.Collections.Generic;

public enum AchievementType
{
	UnlockUpgrade,
	UnlockPrimary,
	Unlock4Primaries,
	UnlockSecondary,
	Unlock4Secondaries,
	Unlock8Ships,
	Earn10Stars,
	Earn20Stars,
	Earn30Stars,
	Earn50Stars,
	Earn80Stars,
	Destroy500Frogfoot,
	Destroy1000Frogfoot,
	Destroy500Skyhawk,
	Destroy1000Skyhawk,
	Destroy500Flanker,
	Destroy1000Flanker,
	Destroy500Hind,
	Destroy1000Hind,
	Destroy500CruiseMissile,
	Destroy1000CruiseMissile,
	Destroy500Boghammer,
	Destroy1000Boghammer,
	Hit1000Targets,
	Hit10000Targets,
	Fire1000Missiles,
	Fire10000Missiles,
	CompleteLevel5,
	CompleteLevel20,
	CompleteLevel30,
	UseAll3Satellites,
	UseSatellites10Times,
	Reload3Secondaries,
	Destroy15MissilesWithEMP
}

/// <summary>
/// The player's unlocked achievements; each is reported once, when first unlocked.
/// </summary>
public class Achievements : MonoBehaviour
{
	/// <summary>
	/// Set by Awake. Instance builds a new object when this is missing or destroyed.
	/// </summary>
	private static Achievements instance;

	private HashSet<AchievementType> unlocked = new HashSet<AchievementType>();

	public static Achievements Instance
	{
		get
		{
			// Unity's bool conversion is false for destroyed components too. AddComponent on the
			// new active object runs Awake at once, which sets instance before it is returned.
			if (!instance)
			{
				GameObject go = new GameObject("Achievements");
				go.AddComponent<Achievements>();
			}
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	public void UnlockAchievement(AchievementType type)
	{
		// HashSet.Add returns false for a type already in the set, so repeated unlocks log
		// nothing.
		if (unlocked.Add(type))
		{
			Debug.Log(string.Format("Achievement unlocked: {0}", type));
		}
	}
}
