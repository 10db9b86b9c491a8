/*
 * Holds one weapon's tuning values as public settable properties with a parameterless constructor,
 * so it can be filled by serialization or an initializer. PlayerWeapon reads its type, projectile
 * speed, reload time, radius and salvo deviation, and GetDamage picks one of the three damage
 * values by target category. Every kind check it offers returns false whatever WeaponType holds.
 */
using System;

namespace BattleGroupModel
{
    /// <summary>
    /// One weapon's data, found by WeaponType. ProjectileSpeed is in units per second (0 arrives at
    /// once), WeaponReloadSpeed is the seconds to reload one round, WeaponRadius the damage radius.
    /// </summary>
    [Serializable]
    public class PlayerWeaponData : IPlayerWeaponData
    {
        /// <summary>
        /// Every property starts at its default: null strings, zero numbers and enum value 0.
        /// </summary>
        public PlayerWeaponData()
        {
        }

        public string Description { get; set; }

        public string Name { get; set; }

        public string SpecificName { get; set; }

        public WeaponActivation WeaponActivation { get; set; }

        public WeaponArc WeaponArc { get; set; }

        public WeaponDetonation WeaponDetonation { get; set; }

        public float ProximityRange { get; set; }

        public float WeaponLoiter { get; set; }

        /// <summary>
        /// Doubled by PlayerWeapon.DamageRadius when expanded AOE is active.
        /// </summary>
        public float WeaponRadius { get; set; }

        public WeaponRange WeaponRange { get; set; }

        /// <summary>
        /// Seconds per round; PlayerWeapon treats zero or less as an always-complete reload in
        /// NormalizedReloadTime.
        /// </summary>
        public float WeaponReloadSpeed { get; set; }

        public WeaponRTB WeaponRTB { get; set; }

        public WeaponSalvo WeaponSalvo { get; set; }

        public float WeaponSalvoIntermissionAmount { get; set; }

        public WeaponType WeaponType { get; set; }

        public float WeaponVelocity { get; set; }

        public int WeaponDamageAir { get; set; }

        public int WeaponDamageSurface { get; set; }

        public int WeaponDamageSubsurface { get; set; }

        public float SalvoDeviation { get; set; }

        public Category WeaponCategory { get; set; }

        public ProjectileImageType ProjectileImageType { get; set; }

        public bool DamagesMultipleEnemies { get; set; }

        public bool DetectsEnemySubs { get; set; }

        public float ProjectileSpeed { get; set; }

        public float WeaponDamageRadiusAmount { get; set; }

        public float WeaponReloadSpeedAmount { get; set; }

        public float WeaponArcAmount { get; set; }

        public float WeaponRangeAmount { get; set; }

        public float WeaponLoiterTime { get; set; }

        public float RotateSpeed { get; set; }

        public float StartOffsetForward { get; set; }

        public float ProjectileTimeBetweenAttacks { get; set; }

        public SprayFireType SprayFireType { get; set; }

        /// <summary>
        /// These checks ignore WeaponType and return false for every weapon.
        /// </summary>
        public bool IsDefenceGun()
        {
            return false;
        }

        public bool IsMissile()
        {
            return false;
        }

        public bool IsGun()
        {
            return false;
        }

        public bool IsJet()
        {
            return false;
        }

        public bool IsHelicopter()
        {
            return false;
        }

        public bool IsDecoy()
        {
            return false;
        }

        /// <summary>
        /// The damage this weapon does to an enemy of the given category.
        /// </summary>
        internal int GetDamage(Category category)
        {
            // Air and Subsurface have their own values; every other category value gets
            // WeaponDamageSurface.
            switch (category)
            {
                case Category.Air:
                    return this.WeaponDamageAir;
                case Category.Subsurface:
                    return this.WeaponDamageSubsurface;
                default:
                    return this.WeaponDamageSurface;
            }
        }
    }
}
