/*
 * Builds each player projectile and passes it to the world's projectile-added listener before
 * returning it, so subscribers such as scoring see every shot the moment it exists.
 */
namespace BattleGroupModel
{
    /// <summary>
    /// Creates player projectiles and announces them through PlayerProjectileAddedListener.
    /// </summary>
    public class PlayerProjectileFactory : IPlayerProjectileFactory
    {
        public PlayerProjectileFactory()
        {
        }

        public IPlayerProjectile CreateObject(IPlayerWeapon weapon, WorldObjects worldObjects, Vector2 position, Vector2 destination, IPlayerWeaponData weaponData, bool doubleDamage, bool expandedAOEActivated, int salvoCount)
        {
            // The cast means weaponData must really be a PlayerWeaponData; any other
            // IPlayerWeaponData implementation throws InvalidCastException here.
            PlayerProjectile projectile = new PlayerProjectile(weapon, worldObjects, position, destination, (PlayerWeaponData)weaponData, doubleDamage, expandedAOEActivated, salvoCount);
            worldObjects.PlayerProjectileAddedListener.Invoke(projectile);
            return projectile;
        }
    }
}
