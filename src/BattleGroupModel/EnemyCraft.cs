/*
 * Moves an enemy each frame and fires its volleys. Update skips craft that are dead or inactive.
 * Move then either replays positions from the movement cache or steers along the spawn's waypoints
 * through TurnHelper, and UpdateAttack counts time until the next volley. The spawn supplies the
 * path, target, shot limit and activation time; EnemyCraftData supplies speed, turning, hit points
 * and missile settings. Launch hands each shot to the world's EnemyMissileFactory.
 */
using System.Collections.Generic;

namespace BattleGroupModel
{
    /// <summary>
    /// An enemy: follows its spawn's waypoints (or the cached path set by SetMovementCache), then
    /// flies on straight until out of bounds. With a Target it fires one missile per FireSpread
    /// entry (one when there is none) at that player ship every TimeBetweenAttacks seconds.
    /// </summary>
    public class EnemyCraft : MovingObject, IEnemyCraft
    {
        /// <summary>
        /// Spawn and data are held by reference, and properties such as Speed, Target and Category
        /// read through them.
        /// </summary>
        EnemySpawn spawn;
        EnemyCraftData data;
        /// <summary>
        /// When this is set, Move uses it instead of the waypoints, even on frames where it yields
        /// no position.
        /// </summary>
        EnemyPositions movementCache;
        /// <summary>
        /// Index into spawn.Waypoints. It only grows, and equals Count once every waypoint has been
        /// passed.
        /// </summary>
        int waypointIndex;
        /// <summary>
        /// Seconds since the last volley; reset when firing and by HitByEMP.
        /// </summary>
        float timeSinceAttack;
        /// <summary>
        /// Counts active time only, so a cached path starts at 0 when the craft becomes active, not
        /// when it spawns.
        /// </summary>
        float activeTime;
        /// <summary>
        /// Counts volleys, not missiles: a volley with three spread entries counts once.
        /// </summary>
        int shotsFired;
        /// <summary>
        /// Reset to None on every Move and set by TurnHelper.GetTurn while steering.
        /// </summary>
        TurnDir turnDir;
        List<MissileDeflectedDelegate> missileDeflectedListeners = new List<MissileDeflectedDelegate>();

        public EnemyCraft(WorldObjects worldObjects, EnemySpawn spawn, EnemyCraftData data)
            : base(worldObjects, GameObjectType.Enemy, (Vector2)spawn.StartPosition)
        {
            this.spawn = spawn;
            this.data = data;
            // Hit points start at the type's full value; AtFullHealth and CurrentDamagePhase
            // compare against it.
            this.HitPoints = this.data.HitPoints;
            this.BoundSize = this.data.Size;
            this.HideMissileLeadTarget = spawn.HideMissileLeadTarget;

            // GetPosition may return null for the first waypoint; the last branch below then
            // applies.
            Vector2? firstWaypoint = spawn.Waypoints.Count > 0 ? worldObjects.GetPosition(spawn.Waypoints[0]) : null;
            // The initial heading is the spawn's InitialForward; otherwise it points toward the
            // first waypoint, if that waypoint is not on the start position; otherwise it is
            // (-1,0).
            if (spawn.InitialForward != null)
            {
                this.Forward = ((Vector2)spawn.InitialForward).Normalize();
            }
            else if (firstWaypoint != null && (firstWaypoint.Value - this.Position).Magnitude() > 0)
            {
                this.Forward = (firstWaypoint.Value - this.Position).Normalize();
            }
            else
            {
                this.Forward = new Vector2(-1, 0);
            }
        }

        public float Speed
        {
            get { return this.data.Speed; }
        }

        public float TimeBetweenAttacks
        {
            get { return this.data.TimeBetweenAttacks; }
        }

        public float NormalizedHeight { get; private set; }

        public bool IsShip
        {
            get { return this.Category == Category.Surface || this.Category == Category.Subsurface; }
        }

        public bool IsAirplane
        {
            get { return this.Category == Category.Air; }
        }

        public bool IsLargePlane { get; private set; }

        public bool IsLand
        {
            get { return this.Category == Category.Land; }
        }

        public bool IsBuilding { get; private set; }

        public EnemyCraftMode EnemyCraftMode
        {
            get { return EnemyCraftMode.Primary; }
        }

        public bool IsHidden
        {
            get { return this.IsInactive(); }
        }

        public string ReplaceWithStationaryOnDeath
        {
            get { return this.spawn.ReplaceWithStationaryOnDeath; }
        }

        public float NormalizedTurnAmount
        {
            // -1 while turning left, 1 while turning right, 0 while flying straight.
            get { return this.turnDir == TurnDir.Left ? -1f : (this.turnDir == TurnDir.Right ? 1f : 0f); }
        }

        public bool IsBoss { get; private set; }

        public int CurrentDamagePhase
        {
            // Hit points lost so far: a data value of 5 and a current value of 3 give 2.
            get { return this.data.HitPoints - this.HitPoints; }
        }

        public bool Turning
        {
            get { return this.turnDir == TurnDir.Left || this.turnDir == TurnDir.Right; }
        }

        public float CurrentSpeed
        {
            get { return this.Velocity.Magnitude(); }
        }

        public IEnemyCraftData EnemyData
        {
            get { return this.data; }
        }

        public PlayerCraftTarget Target
        {
            get { return this.spawn.Target; }
        }

        public Waypoint CurrentWaypoint
        {
            // Null once waypointIndex has passed the last waypoint.
            get { return this.waypointIndex < this.spawn.Waypoints.Count ? this.spawn.Waypoints[this.waypointIndex] : null; }
        }

        public float ShowAimpointHelperTime
        {
            get { return this.spawn.ShowAimpointHelperTime; }
        }

        public Category Category
        {
            get { return this.data.EnemyCategory; }
        }

        public EnemyType EnemyType
        {
            get { return this.spawn.EnemyType; }
        }

        public bool AtFullHealth
        {
            get { return this.HitPoints >= this.data.HitPoints; }
        }

        public int ProjectilesOnTarget { get; set; }

        public bool ShouldBeTargettedBySecondary
        {
            // True only for craft that target PlayerPosition2.
            get { return this.Target != null && this.Target.PlayerCraftPosition == PlayerCraftPosition.PlayerPosition2; }
        }

        public int DamageRadius
        {
            get { return this.data.Radius; }
        }

        public bool HideMissileLeadTarget { get; set; }

        public bool IsInactive()
        {
            // The two conditions count separately: a craft stays inactive until the phase time
            // passes InactiveUntilTime, even after its phase has been reached.
            return this.worldObjects.PhaseTime < this.spawn.InactiveUntilTime || this.worldObjects.Phase < this.spawn.InactiveUntilPhase;
        }

        public void SetMovementCache(EnemyPositions enemyPositions)
        {
            this.movementCache = enemyPositions;
        }

        public override void Update(float deltaTime)
        {
            if (this.IsDead)
            {
                return;
            }
            // LifeTime and LastPosition advance even while the craft is inactive; activeTime,
            // movement and attacks do not.
            this.LifeTime += deltaTime;
            this.LastPosition = this.Position;
            if (this.IsInactive())
            {
                return;
            }

            this.activeTime += deltaTime;
            this.Move(deltaTime);
            // A craft killed for leaving the bounds does not attack on that frame. Spawns with
            // IgnoreOutOfBounds are never killed here.
            if (!this.spawn.IgnoreOutOfBounds && this.KillIfOutOfBounds())
            {
                return;
            }
            this.UpdateAttack(deltaTime);
        }

        void Move(float deltaTime)
        {
            Vector2 position = this.Position;
            Vector2 forward = this.Forward;
            // A successful cache lookup sets position and heading directly, and sets velocity from
            // the heading at Speed.
            if (this.movementCache != null && this.movementCache.GetPosition(this.activeTime, ref position, ref forward))
            {
                this.Position = position;
                this.Forward = forward;
                this.Velocity = forward * this.Speed;
                return;
            }

            Vector2? target = null;
            // Skips any waypoint that has no position, lies within 0.1 units, or sits inside the
            // turn circle the craft cannot reach at its Speed and ActualTurnSpeed. The first
            // usable waypoint becomes the target. The loop never runs while a cache is set.
            while (this.movementCache == null && this.waypointIndex < this.spawn.Waypoints.Count)
            {
                target = this.worldObjects.GetPosition(this.spawn.Waypoints[this.waypointIndex]);
                if (target != null && TurnHelper.DirectionToTarget(target, this.Position).Value.Magnitude() >= 0.1f && !TurnHelper.IsInsideTurn(target.Value, this.Position, this.Right, this.Speed, this.data.ActualTurnSpeed))
                {
                    break;
                }
                target = null;
                this.waypointIndex++;
            }

            // With no target the craft keeps its heading and flies straight on, which lets it
            // leave the bounds.
            this.turnDir = TurnDir.None;
            if (target != null)
            {
                Vector2? turned = TurnHelper.GetTurn(deltaTime, target.Value, this.data.ActualTurnSpeed, this.Position, this.Forward, this.Right, ref this.turnDir);
                if (turned != null)
                {
                    this.Forward = turned.Value;
                }
            }

            // Forward is normalised again so the speed stays at Speed; for example, Speed 90 over
            // 1/30 s moves 3 units.
            this.Velocity = this.Forward.Normalize() * this.Speed;
            this.Position = this.Position + this.Velocity * deltaTime;
        }

        void UpdateAttack(float deltaTime)
        {
            if (this.Target == null || this.data.TimeBetweenAttacks <= 0)
            {
                return;
            }
            // When MaximumShots is set, firing stops after that many volleys.
            if (this.spawn.MaximumShots != null && this.shotsFired >= this.spawn.MaximumShots.Value)
            {
                return;
            }

            this.timeSinceAttack += deltaTime;
            if (this.timeSinceAttack < this.data.TimeBetweenAttacks)
            {
                return;
            }

            // If the target ship has no position, or the world's missile cap has been reached, the
            // timer is not reset, so the volley fires on the first later frame that allows it.
            Vector2? targetPosition = this.worldObjects.GetPosition(this.Target.PlayerCraftPosition);
            if (targetPosition == null || this.worldObjects.MaximumMissilesReached)
            {
                return;
            }
            this.timeSinceAttack = 0;
            this.shotsFired++;

            // Aims at the target's current position, with no lead.
            Vector2 toTarget = targetPosition.Value - this.Position;
            if (this.Target.FireSpread == null || this.Target.FireSpread.Count == 0)
            {
                this.Launch(toTarget);
                return;
            }
            // Each FireSpread entry launches one missile, rotated by the midpoint of its two
            // angles; LeftDegrees -10 and RightDegrees 30 rotate it by 10 degrees.
            foreach (FireSpread spread in this.Target.FireSpread)
            {
                this.Launch(TurnHelper.Rotate(toTarget, (spread.LeftDegrees + spread.RightDegrees) / 2f));
            }
        }

        void Launch(Vector2 toDestination)
        {
            // Categories other than the four listed keep the launch type None.
            EnemyMissileLaunchType launchType = EnemyMissileLaunchType.None;
            switch (this.Category)
            {
                case Category.Air: launchType = EnemyMissileLaunchType.Air; break;
                case Category.Surface: launchType = EnemyMissileLaunchType.Surface; break;
                case Category.Subsurface: launchType = EnemyMissileLaunchType.Subsurface; break;
                case Category.Land: launchType = EnemyMissileLaunchType.Land; break;
            }

            // The destination is set once, from the aim at launch time.
            IEnemyMissile missile = this.worldObjects.EnemyMissileFactory.CreateObject(this.worldObjects, this.Position, this.Position + toDestination, toDestination.Normalize(), launchType, this.spawn.ShowAimpointHelperOnProjectileTime, this.data.BombDampen, this.data.IgnoreEnemyHit, this.data.EnemyMissileDamageType, null, this.data.EnemyMissileType, false, null);
            EnemyMissile enemyMissile = missile as EnemyMissile;
            // Data Damage replaces the missile's default damage of 1 only when it is above 0, and
            // only for an EnemyMissile.
            if (enemyMissile != null && this.data.Damage > 0)
            {
                enemyMissile.DamageAmount = this.data.Damage;
            }
        }

        public void AddMissileDeflectedLisetner(MissileDeflectedDelegate listener)
        {
            this.missileDeflectedListeners.Add(listener);
        }

        /// <summary>
        /// An EMP restarts the attack timer.
        /// </summary>
        public void HitByEMP()
        {
            // The next volley then waits a full TimeBetweenAttacks, counted from the EMP.
            this.timeSinceAttack = 0;
        }

        public void AttackAirliner(BGGameObject target)
        {
        }
    }
}
