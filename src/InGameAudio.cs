/*
 * Stores references to the game's audio clips as public fields for other components to read, named
 * for weapon fire and impacts, unit and enemy cues, voice lines, ability activations and
 * score-screen music. It declares no methods, so choosing and playing a clip is left to its
 * callers. Unity serializes each public field, so all of them can be assigned in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGameAudio : MonoBehaviour
{
	/// <summary>
	/// Unity stores these assignments by field name, so renaming a field drops whatever clips were
	/// assigned to it in scenes or prefabs.
	/// </summary>
	public List<AudioClip> Explosions;
    public List<AudioClip> UnderExplosion;

	public List<AudioClip> MissileLaunch;
	public List<AudioClip> BombDrop;
	public List<AudioClip> NoAmmo;
	public List<AudioClip> HitExplosions;
    public List<AudioClip> HitGunImpact;
    public List<AudioClip> ArmidaleNavalGunLaunch;
    public List<AudioClip> TiconderogaNavalGunLaunch;
    public List<AudioClip> IowaNavalGunLaunch;
    public List<AudioClip> RocketLaunch;
    public List<AudioClip> FiftyCalLaunch;
    public List<AudioClip> SeventySixLaunch;
    /// <summary>
    /// A single AudioClip field holds one clip and reads as null when nothing is assigned; the List
    /// fields around it may also be empty.
    /// </summary>
    public AudioClip CIWSSelect;
    public AudioClip MissileSelect;
    public AudioClip GunSelect;
    public AudioClip WarningBeep;


    public List<AudioClip> RadioChatterFX;
    public List<AudioClip> RadioChatterPhrases;
    public List<AudioClip> Alarms;
    public List<AudioClip> Screams;
    public List<AudioClip> JetAppears;
    public AudioClip NoAmmunitionVO;
    public AudioClip VORTB;
    public List<AudioClip> VODamageCritical;
    public AudioClip VOContactsDetected;
    public AudioClip VOFinalEnemies;
    public List<AudioClip> VO50Percent;
    public List<AudioClip> JetBreakups;
    public List<AudioClip> JetCrashes;
    public List<AudioClip> EnemyRocketAppears;
    public List<AudioClip> EnemyRocketDeflects;
    public List<AudioClip> GenericExplosions;
    public AudioClip ReloadComplete;
    public AudioClip CIWSFire;
    public List<AudioClip> HarrierFire;
    public List<AudioClip> HarrierReady;
    public List<AudioClip> LynxDepthCharge;
    public List<AudioClip> TorpedoLaunch;

    public List<AudioClip> HarrierTakeoff;
    public List<AudioClip> HeliTakeoff;

    public List<AudioClip> EnemyHeliAppears;

    public List<AudioClip> HarrierTakeoffVO;
    public List<AudioClip> HarrierJetSelected;
    public List<AudioClip> HeliAvailableVO;
    public List<AudioClip> HeliSelected;
    public List<AudioClip> HeliTakeoffVO;

    /// <summary>
    /// VO-prefixed fields sit beside similarly named ones, such as HarrierTakeoff and
    /// HarrierTakeoffVO, but they are separate fields and each needs its own assignment.
    /// </summary>
    public AudioClip VOFlagshipCritical;
    public AudioClip VOSecondaryReloading;
    public AudioClip VOProtectFriendlies;
    public AudioClip VOAbandonShip;
    public List<AudioClip> NoAmmoSecondary;
    public List<AudioClip> SuicideRaftEngine;
    public List<AudioClip> SuicideRaftScream;
    public List<AudioClip> MasonryExplosion;
    public List<AudioClip> Ping;
    public AudioClip ShipSinkingAlarm;

    public AudioClip AbilityActivated;
    public AudioClip VOAutoLoadActivated;
    public AudioClip VODamageControlActivated;
    public AudioClip VODoubleDamageActivated;
    public AudioClip VODualFireActivated;
    public AudioClip VOECMActivated;
    public AudioClip VONoDamageActivated;

    public AudioClip BoghammerWarningBeep;
    public AudioClip HindLockingBeep;
    public AudioClip HindLockedBeep;

    public AudioClip FlareFire;
    public AudioClip SlowMoEnter;
    public AudioClip SlowMoExit;

    public AudioClip B2Spawn;
    public List<AudioClip> ChinookSpawn;
    public AudioClip NukeBlast;

    public List<AudioClip> SecondaryWeaponReady;

    public List<AudioClip> DamageTaken;
    public List<AudioClip> Statics;

    public AudioClip PlayerHelicopterLoop;
    public AudioClip PlayerJetLoop;
    public AudioClip PlayerWEaponMachineGun;

    public List<AudioClip> DecoyLaunched;
    public AudioClip NightVisionEngaged;

    /// <summary>
    /// The score-screen clips are six separate fields rather than one list, so each one is assigned
    /// individually.
    /// </summary>
    public AudioClip ScoreScreenMusic;
    public AudioClip ScoreScreenIntroHit;
    public AudioClip ScoreScreenScoreLoop;
    public AudioClip ScoreScreenScoreStar2;
    public AudioClip ScoreScreenScoreStar3;
    public AudioClip SocreScreenScoreLowerLoop;
}
