namespace BattleGroupModel
{
#if !SERVER
    using UnityEngine;
#endif

    public interface IEnemyMissile : IEnemy, IGameObject
    {
        float Speed { get; }

        int DamageAmount { get; }

        bool EngineFiring { get; }

        void AddBombMissedTargetListener(BombMissedTargetDelegate listener);

        EnemyMissileLaunchType EnemyMissileLaunchType { get; }

        bool IsCloseToPlayer { get; }

        EnemyMissileType MissileType { get; }

        void ForceKillAndDoNoDamage();

        Vector2 Destination { get; }

        bool SelfLaunched { get; set; }

        bool HitPlayer { get; }

        void UpdateTarget(Vector2 position);
    }

    public interface IEnemyMissileFatory
    {
        IEnemyMissile CreateObject(WorldObjects worldObjects, Vector2 position, Vector2 destination, Vector2 forward, EnemyMissileLaunchType launchType, float aimpointTime, float bombDampen, bool ignoreEnemyHit, EnemyMissileDamageType damageType, LaunchPositionForward launchPosition, EnemyMissileType missileType, bool selfLaunched, BGGameObject target);
    }
}
