namespace BattleGroupModel
{
    using System.Collections.Generic;
#if !SERVER
    using UnityEngine;
#endif

    public interface IEnemy : IGameObject
    {
        Vector2? GetLaunchPosition(IPlayerWeapon forWeapon);

        float ShowAimpointHelperTime { get; }

        Category Category { get; }

        EnemyType EnemyType { get; }

        bool AtFullHealth { get; }

        int ProjectilesOnTarget { get; set; }

        int HitPoints { get; }

        bool ShouldBeTargettedBySecondary { get; }

        int DamageRadius { get; }

        bool HideMissileLeadTarget { get; set; }

        void Damage(int damage, Vector2? damageOrigin);

        void Detected();

        void Kill();
    }

    public interface IEnemyCraft : IEnemy, IGameObject
    {
        float Speed { get; }

        float TimeBetweenAttacks { get; }

        float NormalizedHeight { get; }

        bool IsShip { get; }

        bool IsAirplane { get; }

        bool IsLargePlane { get; }

        bool IsLand { get; }

        bool IsBuilding { get; }

        bool IsCloseToPlayer { get; }

        EnemyCraftMode EnemyCraftMode { get; }

        bool IsHidden { get; }

        string ReplaceWithStationaryOnDeath { get; }

        float NormalizedTurnAmount { get; }

        bool IsBoss { get; }

        int CurrentDamagePhase { get; }

        bool Turning { get; }

        float CurrentSpeed { get; }

        IEnemyCraftData EnemyData { get; }

        PlayerCraftTarget Target { get; }

        Waypoint CurrentWaypoint { get; }

        bool IsInactive();

        void SetMovementCache(EnemyPositions enemyPositions);

        void AddMissileDeflectedLisetner(MissileDeflectedDelegate listener);

        void HitByEMP();

        void AttackAirliner(BGGameObject target);
    }

    public interface IEnemyCraftData
    {
        int Damage { get; }

        EnemyType EnemyType { get; }

        EnemyVelocity EnemyVelocity { get; }

        int LaunchesPerAttack { get; }

        float DamageRange { get; }

        float TimeBetweenAttacks { get; }

        float TimeBetweenLaunches { get; }

        float Speed { get; }

        int HitPoints { get; }

        int Radius { get; }

        EnemyMissileType EnemyMissileType { get; }

        EnemyMissileDamageType EnemyMissileDamageType { get; }

        EnemyMissileType SecondaryEnemyMissileType { get; }

        EnemyMissileDamageType SecondaryEnemyMissileDamageType { get; }

        float SecondaryTimeBetweenAttacks { get; }

        float SecondaryTimeBetweenLaunches { get; }

        int SecondaryLaunchesPerAttack { get; }

        float MaximumRange { get; }

        float SecondaryMaximumRange { get; }

        float TurnSpeed { get; }

        Category EnemyCategory { get; }

        float Size { get; }

        bool IgnoreDamage { get; }

        bool GoLowOnBombRun { get; }

        int BombsPerPass { get; }

        float BombOffset { get; }

        float BombDampen { get; }

        bool IgnoreEnemyHit { get; }

        bool SecondaryModeDuringBombingRun { get; }

        List<LaunchPositionForward> LaunchPositions { get; }

        List<LaunchPositionForward> SecondaryLaunchPositions { get; }

        string AttachmentName { get; }

        iVector2 AttachmentPosition { get; }

        iVector2 TurretPosition { get; }

        float TurretSize { get; }

        float SecondaryModeBeforeLaunchTime { get; }

        bool CanOnlyDamageInSecondaryMode { get; }

        bool TurretVisibleInSecondaryOnly { get; }

        bool StopAndFireAtFinalDestination { get; }

        int Score { get; }

        iVector2 WingtipOffset { get; }

        bool IgnoreForEndOfPhase { get; }

        float ActualTurnSpeed { get; }

        int PointValue { get; }

        float GetIncreasedEnemySpeed(int increaseAmount);
    }

    public interface IEnemyFactory
    {
        IEnemyCraft CreateObject(WorldObjects worldObjects, EnemySpawn enemySpawn);
    }
}
