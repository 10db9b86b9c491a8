/*
 * A serializable record describing one player ship type. It holds identity text, hull strength,
 * two weapon slots (each with ammo, offset, scale and salvo rounds), up to three named
 * attachments, two special abilities and unlock rules. It has no behaviour of its own.
 * PlayerCraftFactory matches it to a spawn by PlayerCraftType, and PlayerCraft reads its bounds,
 * hull strength and weapon fields.
 */
using System;

namespace BattleGroupModel
{
    /// <summary>
    /// One player ship's data. Weapon1 and Weapon2 name the PlayerWeaponData (by WeaponType) its
    /// two weapons use; HullStrength is its hit points.
    /// </summary>
    [Serializable]
    public class PlayerCraftData : IPlayerCraftData
    {
        public PlayerCraftData()
        {
        }

        public string Class { get; set; }

        public string Description { get; set; }

        public int HullStrength { get; set; }

        public string Name { get; set; }

        public string Nationality { get; set; }

        public PlayerCraftType PlayerCraftType { get; set; }

        public WeaponType Weapon1 { get; set; }

        /// <summary>
        /// PlayerCraft hands each slot's ammo to that weapon's PlayerWeapon when the weapon is
        /// created.
        /// </summary>
        public int Weapon1Ammo { get; set; }

        /// <summary>
        /// PlayerCraft passes this value through GetWeaponOffset unchanged for the weapon's
        /// ship-relative offset.
        /// </summary>
        public float Weapon1XOffset { get; set; }

        /// <summary>
        /// Nullable: when unset, PlayerCraft uses Weapon1XOffset for the UI as well. Weapon2 has no
        /// UI variant.
        /// </summary>
        public float? Weapon1XOffsetUI { get; set; }

        public float Weapon1Scale { get; set; }

        public int Weapon1SalvoRounds { get; set; }

        public WeaponType Weapon2 { get; set; }

        public int Weapon2Ammo { get; set; }

        public float Weapon2XOffset { get; set; }

        public float Weapon2Scale { get; set; }

        public int Weapon2SalvoRounds { get; set; }

        /// <summary>
        /// PlayerCraft uses Bounds.X as its BoundSize, which widens its hit range by half that
        /// amount.
        /// </summary>
        public iVector2 Bounds { get; set; }

        public ShipLengthType ShipLengthType { get; set; }

        public string AttachmentName { get; set; }

        public iVector2 AttachmentPosition { get; set; }

        public bool AttachmentHideOnFire { get; set; }

        public string Attachment2Name { get; set; }

        public iVector2 Attachment2Position { get; set; }

        public bool Attachment2HideOnFire { get; set; }

        public string Attachment3Name { get; set; }

        public iVector2 Attachment3Position { get; set; }

        public bool Attachment3HideOnFire { get; set; }

        public bool HasNavigationLights { get; set; }

        public float ImageYFraction { get; set; }

        public int PointsLostIfDestroyed { get; set; }

        public bool DisableWake { get; set; }

        public SpecialAbility SpecialAbility1 { get; set; }

        public SpecialAbility SpecialAbility2 { get; set; }

        public string SpecialAbility1Name { get; set; }

        public string SpecialAbility2Name { get; set; }

        public string SpecialAbility1Description { get; set; }

        public string SpecialAbility2Description { get; set; }

        public int Level1XPUnlocksAt { get; set; }

        public int Level2XPUnlocksAt { get; set; }

        public int StarsToBuy { get; set; }

        public string UnlockAtLevel { get; set; }

        public PlayerCraftCountry PlayerCraftCountry { get; set; }
    }
}
