namespace BattleGroupModel
{
#if !SERVER
    using UnityEngine;
#endif

    public delegate void GameObjectDamaged(IGameObject gameObject, int amount, Vector2? damageOrigin);

    public delegate void GameObjectHitPointsSet(IGameObject gameObject);

    public delegate void MissileDeflectedDelegate(IEnemyCraft missile);

    public delegate void OnAircraftAbouttoFire(IPlayerProjectile aircraft, IEnemy enemy);

    public delegate void OnCIWSAboutToFire(IPlayerWeapon weapon, IEnemy target);

    public delegate void OnCIWSFired(IPlayerWeapon weapon, System.Collections.Generic.List<IEnemy> enemiesDamaged);

    public delegate void PlayAudioEvent(PlayAudioType type);

    public delegate void PowerupActivated(bool activated, IPlayerWeapon weapon, SpecialAbility ability);

    public delegate void ReachedWaypoint(Waypoint waypoint);

    public delegate void SendWeaponFire(int x, int y, int weaponID);

    public delegate IEnemy SpawnEnemyDelegate(EnemySpawn spawn);

    public delegate void SpawnSationaryObject(StationaryObjectSpawn spawnInfo, Vector2 offset);

    public delegate void TriggerNextPhaseDelegate();

    public enum EnemyType
    {
        None,
        Skyhawk,
        Fencer,
        Frogfoot,
        Bear,
        Blackjack,
        Hind,
        CruiseMissile,
        RPGBoghammer,
        SuicideBoghammer,
        OSAClassMissile,
        Hoebei,
        Pohang,
        Type209,
        TyphoonClass,
        MLRS,
        MissileSilo,
        DefenceWharf,
        OilPlatform,
        PracticeTarget,
        Airliner,
        Flanker,
        Building1,
        Building2,
        Building3,
        Tree1,
        Tree2,
        Tree3,
        Pier,
        Crane1,
        Crane2,
        Lighthouse,
        Turret,
        BlackJackBuilding,
        BlackJackBuildingSwept,
        Building4,
        Building5,
        Turret_OilRig,
        EnemyCraftSpawner,
        EnemyBossMissileLauncher,
        PhaseHolder,
        AudioPlay,
        EnemyMissile,
        EnemyBossTorpedoLauncher,
        TargetDone,
        Airliner2,
        Frogfoot_NEW = 100,
        Flanker_NEW = 101,
        Hind_NEW = 102,
        Chinook = 103,
        Spirit = 104,
        FakeMissile = 105,
        TyphoonSingle = 106,
        CruiseMissile_Fake,
        FakeMissileFast
    }

    public enum EnemyVelocity
    {
        None,
        ExtremelySlow,
        VerySlow,
        Slow,
        Medium,
        Fast,
        VeryFast,
        ExtremelyFast,
        FinalFast
    }

    public enum FireAtPositionResult
    {
        Success,
        NoAmmo,
        InvalidPosition,
        AlreadyInPosition,
        Dead,
        AlreadyFiring
    }

    public enum GameObjectType
    {
        None,
        Enemy,
        EnemyMissile,
        PlayerCraft,
        PlayerProjectile
    }

    public enum MaxShips
    {
        TwoShips,
        OneShip,
    }

    public enum MedalType
    {
        RecruitAchievement,
        UNService,
        CautiousCommander,
        AirDefenceRecruit,
        FleetTrainer,
        MissileDefenderRecruit,
        CombatVeteran,
        SurfaceCombatant,
        ShipFamiliarization,
        SubHunter,
    }

    public enum PlayAudioType
    {
        None,
        EnemiesDetected,
        FiftyPercentComplete,
        FinalEnemies,
        RTB,
        Protect,
    }

    public enum PlayerCraftCountry
    {
        Australia,
        China,
        Germany,
        UK,
        USA,
    }

    public enum PlayerCraftPosition
    {
        None = -1,
        PlayerPosition1,
        PlayerPosition2,
        FriendPosition1,
        RandomPosition
    }

    public enum PlayerCraftType
    {
        None,
        Armidale,
        Brandenburg,
        Cyclone,
        Huchuan,
        Invincible,
        Iowa,
        OliverHazardPerry,
        Ticonderoga,
        MilitaryMerchant,
        Airliner,
        Arsenal,
        Type209,
    }

    public enum ShipHelpPlacement
    {
        Bottom,
        Right,
        Left,
        Top,
    }

    public enum ShipLengthType
    {
        None,
        Short,
        Long,
        Long2Weapon,
        LongSingleSelection,
    }

    public enum ShipOffsetPlacement
    {
        Center = 0,
        Front = 1,
        Back = 2
    }

    public enum SpawnSide
    {
        Random = -1,
        Top,
        TopLeft,
        TopRight,
        Bottom,
        BottomLeft,
        BottomRight,
        Left,
        LeftTop,
        LeftBottom,
        Right,
        RightTop,
        RightBottom,
        MAX
    }

    public enum SpecialAbility
    {
        None,
        DoubleDamage,
        ExpandedAOE,
        DoubleReload,
        AimIndicatorEnemy,
        AimIndicatorMissiles,
        DestroyAllMissiles,
        HitDoesNoDamage,
        ImmuneToDamage,
        SubmarineSurfaceLonger,
        ExtraHullPoint,
        Citation,
    }

    public enum SpecialAbilityCategory
    {
        None,
        Attack,
        Defence,
        Support,
    }

    public enum SprayFireType
    {
        None,
        SprayFire,
        SprayFireDirect,
    }

    public enum TurnDir
    {
        None = 0,
        None2 = 1,
        Left = 2,
        Right = 3
    }

    public enum WavePattern
    {
        Random = 0,
        SamePath = 1,
        SamePathOffset = 2,
        MirrorAll = 3,
        MirrorX = 4,
        MirrorY = 5
    }

    public enum WeaponActivation
    {
        None,
        Automatic,
        Manual,
    }

    public enum WeaponArc
    {
        None,
        NA,
        Narrow,
        Wide
    }

    public enum WeaponDamageRadius
    {
        None,
        Direct,
        Small,
        Medium,
        Large,
        ExtraLarge
    }

    public enum WeaponDetonation
    {
        None,
        Impact,
        Proximity,
        Area,
    }

    public enum WeaponLoiter
    {
        None,
        Zero,
        Short,
        Medium,
        Long
    }

    public enum WeaponRTB
    {
        None,
        Yes,
        No,
    }

    public enum WeaponRange
    {
        None,
        Unlimited,
        Close,
        Far,
    }

    public enum WeaponReloadSpeed
    {
        None,
        VerySlow,
        Slow,
        MediumSlow,
        Medium,
        MediumFast,
        Fast,
    }

    public enum WeaponSalvo
    {
        None,
        Yes,
        No,
    }

    public enum WeaponSalvoIntermission
    {
        None,
        NA,
        Rapid,
        Medium,
        Slow
    }

    public enum WeaponType
    {
        None,
        Primary1,
        AAMissleIV,
        SSMissileI,
        TorpedoI,
        JetsI,
        NavalGunI,
        NavalGunII,
        NavalGunIII,
        Bullet,
        DefenceGunI,
        HelicopterI,
        DefenceGunII,
        Decoy,
        Submerge
    }

    public enum WeaponVelocity
    {
        None,
        Slow,
        Medium,
        MediumFast,
        Fast,
        VeryFast
    }

    public enum ProjectileImageType
    {
        Normal,
        MissilesLarge,
        BulletsLarge,
        BulletsMedium,
        BulletsIowa,
    }
}
