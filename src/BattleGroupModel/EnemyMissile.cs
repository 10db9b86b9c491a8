/*
 * Moves an enemy missile toward its Destination each frame, at a speed set by its missile type,
 * and resolves it on arrival. Arrive damages the first player ship within HitRadius or, if there
 * is none, notifies the bomb-missed listeners; either way the missile is killed. UpdateTarget and
 * ResetTarget move the destination away and back, and TargettingDecoy makes arrival harmless.
 * EnemyCraft creates these missiles through the world's factory and may set DamageAmount
 * afterwards.
 */
using System.Collections.Generic;

namespace BattleGroupModel
{
    /// <summary>
    /// An enemy shot: flies to its destination (or the decoy) at its type's speed and damages the
    /// player ship it reaches; a decoyed missile does no damage.
    /// </summary>
    public class EnemyMissile : MovingObject, IEnemyMissile
    {
        /// <summary>
        /// Serves as the bound size, the damage radius and the search radius for ships on arrival.
        /// </summary>
        const int HitRadius = 10;

        /// <summary>
        /// Kept so that ResetTarget can restore the launch destination.
        /// </summary>
        Vector2 originalDestination;
        List<BombMissedTargetDelegate> bombMissedListeners = new List<BombMissedTargetDelegate>();

        public EnemyMissile(WorldObjects worldObjects, Vector2 position, Vector2 destination, Vector2 forward, EnemyMissileLaunchType launchType, float aimpointTime, float bombDampen, bool ignoreEnemyHit, EnemyMissileDamageType damageType, LaunchPositionForward launchPosition, EnemyMissileType missileType, bool selfLaunched, BGGameObject target)
            : base(worldObjects, GameObjectType.EnemyMissile, position)
        {
            this.Destination = destination;
            this.originalDestination = destination;
            // A zero forward vector falls back to the direction toward the destination.
            this.Forward = forward.Magnitude() > 0 ? forward.Normalize() : (destination - position).Normalize();
            this.EnemyMissileLaunchType = launchType;
            this.ShowAimpointHelperTime = aimpointTime;
            this.MissileType = missileType;
            this.SelfLaunched = selfLaunched;
            // Default damage; EnemyCraft may override it after creation.
            this.DamageAmount = 1;
            this.HitPoints = 1;
            this.EngineFiring = true;
            this.BoundSize = HitRadius;
            // Velocity depends on Speed, which reads MissileType, so MissileType must be set
            // first. Later destination changes do not update Velocity here.
            this.Velocity = this.Forward * this.Speed;
        }

        public float Speed
        {
            get
            {
                // A Bullet at 300 covers 150 units in 0.5 s; unlisted types use 150.
                switch (this.MissileType)
                {
                    case EnemyMissileType.Torpedo: return 60f;
                    case EnemyMissileType.Bomb: return 100f;
                    case EnemyMissileType.Shell: return 250f;
                    case EnemyMissileType.Bullet: return 300f;
                    default: return 150f;
                }
            }
        }

        public int DamageAmount { get; internal set; }

        public bool EngineFiring { get; private set; }

        public EnemyMissileLaunchType EnemyMissileLaunchType { get; private set; }

        public EnemyMissileType MissileType { get; private set; }

        public Vector2 Destination { get; private set; }

        public bool SelfLaunched { get; set; }

        public bool HitPlayer { get; private set; }

        public bool TargettingDecoy { get; set; }

        public float ShowAimpointHelperTime { get; private set; }

        public Category Category
        {
            get { return Category.Air; }
        }

        public EnemyType EnemyType
        {
            get { return EnemyType.EnemyMissile; }
        }

        public bool AtFullHealth
        {
            get { return this.HitPoints >= 1; }
        }

        public int ProjectilesOnTarget { get; set; }

        public bool ShouldBeTargettedBySecondary
        {
            get { return false; }
        }

        public int DamageRadius
        {
            get { return HitRadius; }
        }

        public bool HideMissileLeadTarget { get; set; }

        public override void Update(float deltaTime)
        {
            if (this.IsDead)
            {
                return;
            }
            this.LifeTime += deltaTime;

            // On arrival the bounds check is skipped, because Arrive kills the missile.
            if (this.MoveTowards(this.Destination, this.Speed, deltaTime))
            {
                this.Arrive();
                return;
            }

            this.KillIfOutOfBounds();
        }

        void Arrive()
        {
            if (!this.TargettingDecoy)
            {
                // Only the first ship found is damaged, even when several are within range.
                List<IPlayerCraft> ships = this.worldObjects.GetPlayerCraftsNear(this.Position, HitRadius);
                if (ships.Count > 0)
                {
                    this.HitPlayer = true;
                    ships[0].Damage(this.DamageAmount, this.Position);
                }
                else
                {
                    // Listeners run over a copy, so a listener may add more listeners while it is
                    // being called.
                    foreach (BombMissedTargetDelegate listener in new List<BombMissedTargetDelegate>(this.bombMissedListeners))
                    {
                        listener(this);
                    }
                }
            }
            this.Kill();
        }

        public void AddBombMissedTargetListener(BombMissedTargetDelegate listener)
        {
            this.bombMissedListeners.Add(listener);
        }

        public void ForceKillAndDoNoDamage()
        {
            // Kills the missile without calling Arrive, so no ship is damaged and no listener
            // runs.
            this.Kill();
        }

        public void UpdateTarget(Vector2 position)
        {
            this.Destination = position;
        }

        public void ResetTarget()
        {
            this.Destination = this.originalDestination;
        }

        /// <summary>
        /// An EMP stops the engine and destroys the missile.
        /// </summary>
        public void HitByEMP()
        {
            this.EngineFiring = false;
            this.Kill();
        }
    }
}
