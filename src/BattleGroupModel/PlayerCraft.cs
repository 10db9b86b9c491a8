/*
 * Player ship model built from its PlayerCraftData and spawn. It takes its hit points from
 * HullStrength and owns two PlayerWeapon instances. It updates the weapons every frame and tells
 * them of hits, EMP strikes and its death. It never moves itself: Update only copies Position into
 * LastPosition, so Position changes only through its public setter. A hit passes two guards first,
 * a damage-immunity flag and a one-hit armoured hull, before the weapons hear of it and
 * MovingObject.Damage applies it. Disabled state and the help pointer are read live from the world
 * or the spawn, not stored.
 */
using System.Collections.Generic;
using System.Linq;

namespace BattleGroupModel
{
    /// <summary>
    /// A player ship: hit points from its data's HullStrength, two weapons, stays where it spawned.
    /// </summary>
    public class PlayerCraft : MovingObject, IPlayerCraft
    {
        PlayerCraftData data;
        IPlayerCraftSpawn spawn;
        bool immuneToDamage;
        List<HitByEMP> hitByEMPListeners = new List<HitByEMP>();

        public PlayerCraft(WorldObjects worldObjects, IPlayerCraftSpawn spawn, PlayerCraftPosition playerCraftPosition, Vector2 position, PlayerCraftData data, PlayerWeaponData weapon1Data, PlayerWeaponData weapon2Data, PlayerProjectileFactory projectileFactory, bool ability1Unlocked, bool ability2Unlocked)
            : base(worldObjects, GameObjectType.PlayerCraft, position)
        {
            this.data = data;
            this.spawn = spawn;
            this.PlayerCraftPosition = playerCraftPosition;
            this.Ability1Unlocked = ability1Unlocked;
            this.Ability2Unlocked = ability2Unlocked;
            // Only the X extent of Bounds sets the size that IsWithinRange widens the range by.
            this.BoundSize = data.Bounds.X;
            this.NextMovements = new List<ShipMovement>();
            // Sets InitialHitPoints and HitPoints together, so both start at HullStrength.
            this.InitHitPoints(data.HullStrength);

            // Each position gets its own pair of adjacent weapon ids: an enum value of 1 gives ids
            // 2 and 3, so ids from different positions never collide.
            int id = (int)playerCraftPosition * 2;
            this.Weapon1 = new PlayerWeapon(worldObjects, this, weapon1Data, id, data.Weapon1Ammo, data.Weapon1XOffset, data.Weapon1XOffsetUI, projectileFactory);
            // Only the first weapon receives a UI offset; the second gets null.
            this.Weapon2 = new PlayerWeapon(worldObjects, this, weapon2Data, id + 1, data.Weapon2Ammo, data.Weapon2XOffset, null, projectileFactory);
        }

        /// <summary>
        /// The ship-relative distance of a weapon given its data's x offset.
        /// </summary>
        public static float GetWeaponOffset(float xOffset)
        {
            return xOffset;
        }

        public PlayerCraftType PlayerCraftType
        {
            get { return this.data.PlayerCraftType; }
        }

        public PlayerCraftPosition PlayerCraftPosition { get; private set; }

        public int InitialHitPoints { get; set; }

        public iVector2 Bounds
        {
            get { return this.data.Bounds; }
        }

        public float TurnTiltAmount
        {
            get { return 0f; }
        }

        public bool DisableWake
        {
            get { return this.data.DisableWake; }
        }

        public bool FlipHelpPointer
        {
            get { return this.spawn.FlipTutorialPointer; }
        }

        public ShipHelpPlacement ShipHelpPlacement
        {
            get { return this.spawn.ShipHelpPlacement; }
        }

        public ShipLengthType ShipLengthType
        {
            get { return this.data.ShipLengthType; }
        }

        public int HitsInARow { get; set; }

        public IPlayerWeapon Weapon1 { get; private set; }

        public IPlayerWeapon Weapon2 { get; private set; }

        public IPlayerCraftData PlayerCraftData
        {
            get { return this.data; }
        }

        public bool Disabled
        {
            // Asks the world on every read, so the answer follows the world's state for this
            // position.
            get { return this.worldObjects.IsDisabled(this.PlayerCraftPosition); }
        }

        public bool IsSecondaryShip
        {
            get { return this.PlayerCraftPosition == PlayerCraftPosition.PlayerPosition2; }
        }

        public bool Ability1Unlocked { get; private set; }

        public bool Ability2Unlocked { get; private set; }

        public bool ArmouredHull { get; private set; }

        public ShipMovement NextMovement
        {
            // Gives the default value when the list is empty.
            get { return this.NextMovements.FirstOrDefault(); }
        }

        public List<ShipMovement> NextMovements { get; private set; }

        public bool Submerged { get; private set; }

        public override void Update(float deltaTime)
        {
            if (this.IsDead)
            {
                return;
            }
            this.LifeTime += deltaTime;
            // Keeps LastPosition equal to Position, because the ship does not move itself in
            // Update.
            this.LastPosition = this.Position;
            this.Weapon1.Update(deltaTime);
            this.Weapon2.Update(deltaTime);
        }

        public bool Contains(Vector2 position)
        {
            return false;
        }

        public bool ContainsSelection(Vector2 position)
        {
            return this.Contains(position);
        }

        /// <summary>
        /// Within range of the ship's hull (half its length added).
        /// </summary>
        public bool IsWithinRange(Vector2 position, float range)
        {
            // For example, with BoundSize 20 and range 30, points up to 40 away count as within
            // range.
            return (position - this.Position).Magnitude() <= range + this.BoundSize / 2f;
        }

        /// <summary>
        /// An armoured hull takes one hit in place of the hull.
        /// </summary>
        public override void Damage(int damage, Vector2? damageOrigin)
        {
            // Immunity discards the whole hit: no armour is used up and the weapons are not told.
            if (this.IsDead || this.immuneToDamage)
            {
                return;
            }
            // The armour absorbs the whole hit whatever its size and is then gone, so the next hit
            // lands normally.
            if (this.ArmouredHull)
            {
                this.ArmouredHull = false;
                return;
            }

            // The weapons hear of the hit before the hit points drop, and so before any kill this
            // hit causes.
            this.Weapon1.ShipHit();
            this.Weapon2.ShipHit();
            base.Damage(damage, damageOrigin);
        }

        /// <summary>
        /// The weapons learn of the death before base.Kill reports it to the world, and the IsDead
        /// check keeps both steps from running twice.
        /// </summary>
        public override void Kill()
        {
            if (this.IsDead)
            {
                return;
            }
            this.Weapon1.ShipKilled();
            this.Weapon2.ShipKilled();
            base.Kill();
        }

        public float GetWeaponOffset(IPlayerWeapon playerWeapon)
        {
            // Any weapon other than Weapon2 is treated as Weapon1.
            return GetWeaponOffset(playerWeapon == this.Weapon2 ? this.data.Weapon2XOffset : this.data.Weapon1XOffset);
        }

        public float GetWeaponOffsetUI(IPlayerWeapon playerWeapon)
        {
            if (playerWeapon == this.Weapon2)
            {
                return GetWeaponOffset(this.data.Weapon2XOffset);
            }
            // Weapon1 falls back to its normal offset when the data has no UI offset.
            return GetWeaponOffset(this.data.Weapon1XOffsetUI ?? this.data.Weapon1XOffset);
        }

        public float GetWeaponScale(IPlayerWeapon playerWeapon)
        {
            return playerWeapon == this.Weapon2 ? this.data.Weapon2Scale : this.data.Weapon1Scale;
        }

        public bool IsNPC()
        {
            return false;
        }

        public void EMPHit()
        {
            this.Weapon1.EMPHit();
            this.Weapon2.EMPHit();
            // Loops over a copy, so a listener may register others during the call. The weapons
            // are told before the listeners run.
            foreach (HitByEMP listener in new List<HitByEMP>(this.hitByEMPListeners))
            {
                listener();
            }
        }

        public void AddHitByEMPListener(HitByEMP listener)
        {
            this.hitByEMPListeners.Add(listener);
        }

        public void SetImmuneToDamage(bool activate)
        {
            // While set, Damage ignores every hit, though Kill can still be called directly.
            this.immuneToDamage = activate;
        }

        public void AddArmouredHull()
        {
            this.ArmouredHull = true;
        }

        public void RemoveArmouredHull()
        {
            this.ArmouredHull = false;
        }

        public void InitHitPoints(int hitPoints)
        {
            this.InitialHitPoints = hitPoints;
            this.HitPoints = hitPoints;
        }

        public void Heal(int hitpoints)
        {
            // There is no cap, so HitPoints can go above InitialHitPoints.
            this.HitPoints += hitpoints;
        }

        public int Reload(bool reloadPrimary, bool reloadSecondary)
        {
            return 0;
        }

        public void Submerge()
        {
            this.Submerged = true;
        }

        public void Surface()
        {
            this.Submerged = false;
        }
    }
}
