namespace BattleGroupModel
{
    using System.Collections.Generic;
#if !SERVER
    using UnityEngine;
#endif

    public delegate void EventDelegate<T>(T item);

    public delegate void GameOverEvent();

    public delegate void HitByEMP();

    public interface IEvents
    {
        EventManager<EnemyCraft> EnemyAddedListener { get; }

        EventManager<EnemyCraft> EnemyRemovedListener { get; }

        EventManager<EnemyMissile> EnemyMissileAddedListener { get; }

        EventManager<EnemyMissile> EnemyMissileRemovedListener { get; }

        EventManager<PlayerCraft> PlayerCraftAddedListener { get; }

        EventManager<PlayerCraft> PlayerCraftRemovedListener { get; }

        EventManager<PlayerProjectile> PlayerProjectileAddedListener { get; }

        EventManager<PlayerProjectile> PlayerProjectileRemovedListener { get; }
    }

    public interface IGameObject
    {
        Vector2 Position { get; set; }

        Vector2 LastPosition { get; }

        Vector2 Forward { get; }

        Vector2 Right { get; }

        Vector2 Velocity { get; }

        GameObjectType GameObjectType { get; }

        void Update(float deltaTime);

        bool IsDead { get; }

        bool WentOutOfBounds { get; }

        float BoundSize { get; }

        float LifeTime { get; }

        void AddGameObjectDamagedListener(GameObjectDamaged listener);

        void RemoveGameObjectDamagedListener(GameObjectDamaged listener);
    }

    public interface IPlayerCraft : IGameObject
    {
        PlayerCraftType PlayerCraftType { get; }

        PlayerCraftPosition PlayerCraftPosition { get; }

        int HitPoints { get; set; }

        bool Contains(Vector2 position);

        bool ContainsSelection(Vector2 position);

        bool IsWithinRange(Vector2 position, float range);

        iVector2 Bounds { get; }

        float TurnTiltAmount { get; }

        bool DisableWake { get; }

        bool FlipHelpPointer { get; }

        ShipHelpPlacement ShipHelpPlacement { get; }

        ShipLengthType ShipLengthType { get; }

        int HitsInARow { get; set; }

        IPlayerWeapon Weapon1 { get; }

        IPlayerWeapon Weapon2 { get; }

        void Damage(int damage, Vector2? damageOrigin);

        IPlayerCraftData PlayerCraftData { get; }

        float GetWeaponOffset(IPlayerWeapon playerWeapon);

        float GetWeaponOffsetUI(IPlayerWeapon playerWeapon);

        float GetWeaponScale(IPlayerWeapon playerWeapon);

        bool IsNPC();

        bool Disabled { get; }

        void EMPHit();

        void AddHitByEMPListener(HitByEMP listener);

        void SetImmuneToDamage(bool activate);

        void AddArmouredHull();

        void RemoveArmouredHull();

        bool IsSecondaryShip { get; }

        bool Ability1Unlocked { get; }

        bool Ability2Unlocked { get; }

        bool ArmouredHull { get; }

        void InitHitPoints(int hitPoints);

        int InitialHitPoints { get; set; }

        void Heal(int hitpoints);

        int Reload(bool reloadPrimary, bool reloadSecondary);

        void Kill();

        ShipMovement NextMovement { get; }

        List<ShipMovement> NextMovements { get; }

        void Submerge();

        void Surface();

        bool Submerged { get; }
    }

    public interface IPlayerCraftData
    {
        string Class { get; }

        string Description { get; }

        int HullStrength { get; }

        string Name { get; }

        string Nationality { get; }

        PlayerCraftType PlayerCraftType { get; }

        WeaponType Weapon1 { get; }

        int Weapon1Ammo { get; }

        float Weapon1XOffset { get; }

        float? Weapon1XOffsetUI { get; }

        float Weapon1Scale { get; }

        int Weapon1SalvoRounds { get; }

        WeaponType Weapon2 { get; }

        int Weapon2Ammo { get; }

        float Weapon2XOffset { get; }

        float Weapon2Scale { get; }

        int Weapon2SalvoRounds { get; }

        iVector2 Bounds { get; }

        ShipLengthType ShipLengthType { get; }

        string AttachmentName { get; }

        iVector2 AttachmentPosition { get; }

        bool AttachmentHideOnFire { get; }

        string Attachment2Name { get; }

        iVector2 Attachment2Position { get; }

        bool Attachment2HideOnFire { get; }

        string Attachment3Name { get; }

        iVector2 Attachment3Position { get; }

        bool Attachment3HideOnFire { get; }

        bool HasNavigationLights { get; }

        float ImageYFraction { get; }

        int PointsLostIfDestroyed { get; }

        bool DisableWake { get; }

        SpecialAbility SpecialAbility1 { get; }

        SpecialAbility SpecialAbility2 { get; }

        string SpecialAbility1Name { get; }

        string SpecialAbility2Name { get; }

        string SpecialAbility1Description { get; }

        string SpecialAbility2Description { get; }

        int Level1XPUnlocksAt { get; }

        int Level2XPUnlocksAt { get; }

        int StarsToBuy { get; }

        string UnlockAtLevel { get; }

        PlayerCraftCountry PlayerCraftCountry { get; }
    }

    public interface IPlayerCraftFactory
    {
        IPlayerCraft CreateObject(WorldObjects worldObjects, IPlayerCraftSpawn playerSpawn, PlayerCraftPosition playerCraftPosition, Vector2 position, bool ability1Unlocked, bool ability2Unlocked);
    }

    public interface IPlayerCraftSpawn
    {
        iVector2 TruePosition { get; }

        PlayerCraftType CraftType { get; set; }

        ShipOffsetPlacement ShipOffsetPlacement { get; }

        ShipHelpPlacement ShipHelpPlacement { get; }

        bool Disabled { get; }

        bool VerticalMovement { get; }

        bool FlipTutorialPointer { get; }
    }

    public interface IPlayerProjectile : IGameObject
    {
        IPlayerWeaponData WeaponData { get; }

        float Speed { get; }

        float DamageRadius { get; }

        bool HitEnemy { get; }

        bool AtDestination { get; }

        bool DoubleDamage { get; }

        bool ExpandedAOE { get; }

        int SalvoCount { get; }

        Vector2 Destination { get; }

        IPlayerWeapon ParentWeapon { get; }

        void AddOnAircraftAbouttoFire(OnAircraftAbouttoFire listener);

        void RemoveAircraftAbouttoFire(OnAircraftAbouttoFire listener);

        IEnemy Target { get; set; }
    }

    public interface IPlayerProjectileFactory
    {
        IPlayerProjectile CreateObject(IPlayerWeapon weapon, WorldObjects worldObjects, Vector2 position, Vector2 destination, IPlayerWeaponData weaponData, bool doubleDamage, bool expandedAOEActivated, int salvoCount);
    }

    public interface IPlayerWeapon
    {
        FireAtPositionResult FireAtPosition(Vector2 position);

        WeaponType WeaponType { get; }

        float WeaponSpeed { get; }

        Vector2 Position { get; }

        Vector2 PositionOffset { get; }

        Vector2 PositionOffsetUI { get; }

        void Update(float deltaTime);

        FireAtPositionResult CanFire(Vector2 position);

        int NumRounds { get; }

        int TotalRounds { get; }

        float NormalizedReloadTime { get; }

        float CurrentReloadTime { get; }

        int WeaponID { get; }

        Vector2 Forward { get; }

        bool DoubleDamageActivated { get; }

        bool ExpandedAOEActivated { get; }

        bool DoubleReloadActivated { get; }

        bool AimIndicatorEnemyActivated { get; }

        bool AimIndicatorMissilesActivated { get; }

        bool SubmarinesSurfaceLongerActivated { get; }

        bool DefenceAbilityActivated { get; }

        IPlayerWeaponData WeaponData { get; }

        IPlayerCraft Parent { get; }

        Vector2 GetSnapDirection(Vector2 wantedForward);

        bool IsFiring { get; }

        float? TotalDeviation { get; }

        void AddOnCIWSFiredListener(OnCIWSFired listener);

        void AddOnCIWSAbouttoFireListeners(OnCIWSAboutToFire listener);

        void EMPHit();

        void SetPlayerMoving(bool isMoving);

        void ProjectileHit(IPlayerProjectile projectile);

        void ProjectileMissed(IPlayerProjectile projectile);

        int HitsInARow { get; }

        float DamageRadius { get; }

        bool ShipHit();

        float GetWeaponScale();

        SpecialAbilityCategory GetSpecialAbilityType(SpecialAbility specialAbility);

        void ShipKilled();

        void ActivateSpecialAttackForShared();

        void InstantReload();

        bool HasCursor { get; set; }
    }

    public interface IPlayerWeaponData
    {
        string Description { get; }

        string Name { get; }

        string SpecificName { get; }

        WeaponActivation WeaponActivation { get; }

        WeaponArc WeaponArc { get; }

        WeaponDetonation WeaponDetonation { get; }

        float ProximityRange { get; }

        float WeaponLoiter { get; }

        float WeaponRadius { get; }

        WeaponRange WeaponRange { get; }

        float WeaponReloadSpeed { get; }

        WeaponRTB WeaponRTB { get; }

        WeaponSalvo WeaponSalvo { get; }

        float WeaponSalvoIntermissionAmount { get; }

        WeaponType WeaponType { get; }

        float WeaponVelocity { get; }

        int WeaponDamageAir { get; }

        int WeaponDamageSurface { get; }

        int WeaponDamageSubsurface { get; }

        float SalvoDeviation { get; }

        Category WeaponCategory { get; }

        ProjectileImageType ProjectileImageType { get; }

        bool DamagesMultipleEnemies { get; }

        bool DetectsEnemySubs { get; }

        float ProjectileSpeed { get; }

        float WeaponDamageRadiusAmount { get; }

        float WeaponReloadSpeedAmount { get; }

        float WeaponArcAmount { get; }

        float WeaponRangeAmount { get; }

        float WeaponLoiterTime { get; }

        float RotateSpeed { get; }

        float StartOffsetForward { get; }

        float ProjectileTimeBetweenAttacks { get; }

        SprayFireType SprayFireType { get; }

        bool IsDefenceGun();

        bool IsMissile();

        bool IsGun();

        bool IsJet();

        bool IsHelicopter();

        bool IsDecoy();
    }

    public interface IPostDeserialize
    {
        void PostDeserialize();
    }

    internal interface IStationaryObjectSpawn
    {
        string Name { get; }

        iVector2 Position { get; }

        float SpawnTime { get; }

        int Phase { get; }

        float Rotation { get; }

        float Size { get; }

        float GetSizeY();

        int DrawOrder { get; }

        bool RandomMovement { get;}

        bool Extraneous { get;}

        bool FlipX { get; }

        bool FlipY { get; }
    }

    public interface IWeaponComponent
    {
        int Index { get; }

        bool StillFiring { get; }

        void Update(float deltaTime);

        float? NextLaunchTime { get; }

        float? NextAttackTime { get; }

        void ForceLaunch();
    }
}
