/*
 * Builds an EnemyMissile from the launch parameters, passing every argument through unchanged. It
 * then raises the world's EnemyMissileAddedListener with the missile before returning it.
 */
namespace BattleGroupModel
{
    /// <summary>
    /// Creates enemy missiles and announces them through EnemyMissileAddedListener.
    /// </summary>
    public class EnemyMissileFactory : IEnemyMissileFatory
    {
        public EnemyMissileFactory()
        {
        }

        public IEnemyMissile CreateObject(WorldObjects worldObjects, Vector2 position, Vector2 destination, Vector2 forward, EnemyMissileLaunchType launchType, float aimpointTime, float bombDampen, bool ignoreEnemyHit, EnemyMissileDamageType damageType, LaunchPositionForward launchPosition, EnemyMissileType missileType, bool selfLaunched, BGGameObject target)
        {
            EnemyMissile missile = new EnemyMissile(worldObjects, position, destination, forward, launchType, aimpointTime, bombDampen, ignoreEnemyHit, damageType, launchPosition, missileType, selfLaunched, target);
            // The listeners run at once, in the order they were added, before the caller receives
            // the missile.
            worldObjects.EnemyMissileAddedListener.Invoke(missile);
            return missile;
        }
    }
}
