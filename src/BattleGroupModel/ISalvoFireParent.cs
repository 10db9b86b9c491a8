/*
 * Exposes a position and weapon, and fires projectiles toward destinations with a salvo count.
 */
namespace BattleGroupModel
{
    using UnityEngine;

    internal interface ISalvoFireParent
    {
        Vector2 Position { get; }

        IPlayerWeapon Weapon { get; }

        /// <summary>
        /// Returns the projectile it creates so the caller can keep a reference to it.
        /// </summary>
        IPlayerProjectile FireProjectile(Vector2 destination, int salvoCount);
    }
}
