/*
 * Tracks one weapon's loaded rounds and reload timer, gates shots through CanFire and turns each
 * accepted shot into a projectile via the factory plus a fire message to the world. NumRounds and
 * CurrentReloadTime are the shared state: FireAtPosition spends rounds, and Update, which must be
 * called every frame, refills them one at a time. Hit and miss callbacks keep a running hit streak
 * that a ship hit ends. EMPs, ship death and instant reloads reset the timer and rounds directly.
 */
using System.Collections.Generic;

namespace BattleGroupModel
{
    /// <summary>
    /// One of a player ship's two weapons. Each shot uses a round and fires a PlayerProjectile;
    /// spent rounds come back one per WeaponReloadSpeed seconds (half that with double reload).
    /// </summary>
    public class PlayerWeapon : IPlayerWeapon
    {
        WorldObjects worldObjects;
        PlayerCraft parent;
        PlayerWeaponData data;
        PlayerProjectileFactory projectileFactory;
        /// <summary>
        /// Offset along the parent's forward axis used for the firing position; xOffsetUI, when not
        /// null, replaces it only for PositionOffsetUI.
        /// </summary>
        float xOffset;
        float? xOffsetUI;
        List<OnCIWSFired> ciwsFiredListeners = new List<OnCIWSFired>();
        List<OnCIWSAboutToFire> ciwsAboutToFireListeners = new List<OnCIWSAboutToFire>();

        public PlayerWeapon(WorldObjects worldObjects, PlayerCraft parent, PlayerWeaponData data, int weaponID, int totalRounds, float xOffset, float? xOffsetUI, PlayerProjectileFactory projectileFactory)
        {
            this.worldObjects = worldObjects;
            this.parent = parent;
            this.data = data;
            this.WeaponID = weaponID;
            this.TotalRounds = totalRounds;
            this.NumRounds = totalRounds;
            this.xOffset = xOffset;
            this.xOffsetUI = xOffsetUI;
            this.projectileFactory = projectileFactory;
            // Forward starts as the parent's heading and afterwards changes only when a shot is
            // fired.
            this.Forward = parent.Forward;
            this.HasCursor = true;
        }

        public WeaponType WeaponType
        {
            get { return this.data.WeaponType; }
        }

        public float WeaponSpeed
        {
            get { return this.data.ProjectileSpeed; }
        }

        public Vector2 Position
        {
            get { return this.parent.Position + this.PositionOffset; }
        }

        public Vector2 PositionOffset
        {
            // The offset is scaled along the parent's forward vector, so the muzzle turns with the
            // craft.
            get { return this.parent.Forward * PlayerCraft.GetWeaponOffset(this.xOffset); }
        }

        public Vector2 PositionOffsetUI
        {
            get { return this.parent.Forward * PlayerCraft.GetWeaponOffset(this.xOffsetUI ?? this.xOffset); }
        }

        public int NumRounds { get; private set; }

        public int TotalRounds { get; private set; }

        public float NormalizedReloadTime
        {
            // Reload progress as a fraction: 1 s into a 4 s reload gives 0.25; a reload speed of
            // zero or less reports 1 instead of dividing by zero.
            get { return this.data.WeaponReloadSpeed <= 0 ? 1f : this.CurrentReloadTime / this.data.WeaponReloadSpeed; }
        }

        public float CurrentReloadTime { get; private set; }

        public int WeaponID { get; private set; }

        public Vector2 Forward { get; private set; }

        public bool DoubleDamageActivated { get; private set; }

        public bool ExpandedAOEActivated { get; private set; }

        public bool DoubleReloadActivated { get; private set; }

        public bool AimIndicatorEnemyActivated { get; private set; }

        public bool AimIndicatorMissilesActivated { get; private set; }

        public bool SubmarinesSurfaceLongerActivated
        {
            get { return this.worldObjects.SubmarinesSurfaceLongerActivated; }
        }

        public bool DefenceAbilityActivated { get; private set; }

        public IPlayerWeaponData WeaponData
        {
            get { return this.data; }
        }

        public IPlayerCraft Parent
        {
            get { return this.parent; }
        }

        public bool IsFiring
        {
            get { return false; }
        }

        public float? TotalDeviation
        {
            get { return this.data.SalvoDeviation; }
        }

        public int HitsInARow { get; private set; }

        public float DamageRadius
        {
            // Expanded AOE doubles the radius, e.g. 5 becomes 10.
            get { return this.ExpandedAOEActivated ? this.data.WeaponRadius * 2f : this.data.WeaponRadius; }
        }

        public bool HasCursor { get; set; }

        public void Update(float deltaTime)
        {
            // While the magazine is full the timer is held at zero, so the reload after the next
            // shot starts from scratch.
            if (this.NumRounds >= this.TotalRounds)
            {
                this.CurrentReloadTime = 0;
                return;
            }

            // Double reload doubles elapsed time: with a 4 s reload and deltaTime 0.5 the timer
            // gains 1.0, so a round returns after 2 s.
            this.CurrentReloadTime += this.DoubleReloadActivated ? deltaTime * 2f : deltaTime;
            // At most one round is restored per call, and time beyond the threshold is dropped
            // rather than carried into the next round.
            if (this.CurrentReloadTime >= this.data.WeaponReloadSpeed)
            {
                this.NumRounds++;
                this.CurrentReloadTime = 0;
            }
        }

        public FireAtPositionResult CanFire(Vector2 position)
        {
            // Checks run in order dead, ammo, then position, and the first failure is the result
            // returned.
            if (this.parent.IsDead)
            {
                return FireAtPositionResult.Dead;
            }
            if (this.NumRounds <= 0)
            {
                return FireAtPositionResult.NoAmmo;
            }
            if (!this.worldObjects.IsValidPlayerFireLoction(position, this.data, this.parent))
            {
                return FireAtPositionResult.InvalidPosition;
            }
            return FireAtPositionResult.Success;
        }

        /// <summary>
        /// Fires one projectile at the position and tells the world's fire listeners.
        /// </summary>
        public FireAtPositionResult FireAtPosition(Vector2 position)
        {
            FireAtPositionResult result = this.CanFire(position);
            if (result != FireAtPositionResult.Success)
            {
                return result;
            }

            // A round is spent only after CanFire succeeded, so failed attempts cost nothing.
            this.NumRounds--;
            Vector2 start = this.Position;
            Vector2 direction = position - start;
            // Firing at the weapon's own position gives a zero direction; Forward keeps its
            // previous value rather than becoming zero.
            if (direction.Magnitude() > 0)
            {
                this.Forward = direction.Normalize();
            }
            // Salvo count 0 is passed, and the factory itself announces the new projectile to the
            // world.
            this.projectileFactory.CreateObject(this, this.worldObjects, start, position, this.data, this.DoubleDamageActivated, this.ExpandedAOEActivated, 0);
            // The target is sent as ints truncated toward zero: (12.7, -3.2) is sent as (12, -3).
            this.worldObjects.Send_FireWeapon((int)position.X, (int)position.Y, this.WeaponID);
            return FireAtPositionResult.Success;
        }

        public Vector2 GetSnapDirection(Vector2 wantedForward)
        {
            // No snapping is applied: the wanted direction comes back as a unit vector, or zero
            // for a zero input.
            return wantedForward.Normalize();
        }

        public void AddOnCIWSFiredListener(OnCIWSFired listener)
        {
            this.ciwsFiredListeners.Add(listener);
        }

        public void AddOnCIWSAbouttoFireListeners(OnCIWSAboutToFire listener)
        {
            this.ciwsAboutToFireListeners.Add(listener);
        }

        /// <summary>
        /// An EMP restarts the reload.
        /// </summary>
        public void EMPHit()
        {
            // Rounds already loaded are kept; only the progress toward the next one is lost.
            this.CurrentReloadTime = 0;
        }

        public void SetPlayerMoving(bool isMoving)
        {
        }

        public void ProjectileHit(IPlayerProjectile projectile)
        {
            // Each hit extends the streak; a miss or a ship hit sets it back to zero.
            this.HitsInARow++;
        }

        public void ProjectileMissed(IPlayerProjectile projectile)
        {
            this.HitsInARow = 0;
        }

        /// <summary>
        /// The ship was hit: the run of hits ends. True when there was a run.
        /// </summary>
        public bool ShipHit()
        {
            bool hadRun = this.HitsInARow > 0;
            this.HitsInARow = 0;
            return hadRun;
        }

        public float GetWeaponScale()
        {
            return this.parent.GetWeaponScale(this);
        }

        public SpecialAbilityCategory GetSpecialAbilityType(SpecialAbility specialAbility)
        {
            return SpecialAbilityCategory.None;
        }

        public void ShipKilled()
        {
            // Empties the magazine; Update still counts reload time afterwards, but CanFire
            // refuses while the parent IsDead.
            this.NumRounds = 0;
            this.CurrentReloadTime = 0;
        }

        public void ActivateSpecialAttackForShared()
        {
        }

        public void InstantReload()
        {
            // Fills to capacity at once and clears the timer, so Update then holds it at zero.
            this.NumRounds = this.TotalRounds;
            this.CurrentReloadTime = 0;
        }
    }
}
