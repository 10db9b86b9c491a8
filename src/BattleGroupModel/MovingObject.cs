/*
 * Abstract base of the moving model objects, reporting to a shared WorldObjects. Subclasses
 * advance in Update, usually through MoveTowards, and may call KillIfOutOfBounds. A hit goes
 * through Damage, which lowers hit points, notifies the damaged listeners and calls Kill at zero
 * or below. Kill marks the object dead and reports it to the world only once.
 */
using System.Collections.Generic;

namespace BattleGroupModel
{
    /// <summary>
    /// What the moving model objects share: position, heading, velocity, life time, hit points, death.
    /// </summary>
    public abstract class MovingObject : IGameObject
    {
        protected WorldObjects worldObjects;

        List<GameObjectDamaged> damagedListeners = new List<GameObjectDamaged>();

        protected MovingObject(WorldObjects worldObjects, GameObjectType gameObjectType, Vector2 position)
        {
            this.worldObjects = worldObjects;
            this.GameObjectType = gameObjectType;
            this.Position = position;
            this.LastPosition = position;
            // The heading starts along +x, so Velocity and Right have a direction before the first
            // move.
            this.Forward = new Vector2(1, 0);
        }

        public Vector2 Position { get; set; }

        public Vector2 LastPosition { get; protected set; }

        public Vector2 Forward { get; protected set; }

        public Vector2 Right
        {
            get { return this.Forward.GetPerpendicular(); }
        }

        public Vector2 Velocity { get; protected set; }

        public GameObjectType GameObjectType { get; private set; }

        public bool IsDead { get; protected set; }

        public bool WentOutOfBounds { get; protected set; }

        public float BoundSize { get; protected set; }

        public float LifeTime { get; protected set; }

        public int HitPoints { get; set; }

        public bool IsCloseToPlayer { get; protected set; }

        public abstract void Update(float deltaTime);

        /// <summary>
        /// Dies once; the world removes it through GameObjectKilled.
        /// </summary>
        public virtual void Kill()
        {
            // This guard lets Damage and the out-of-bounds path both call Kill, while
            // GameObjectKilled still runs only once.
            if (this.IsDead)
            {
                return;
            }
            this.IsDead = true;
            this.worldObjects.GameObjectKilled(this);
        }

        public void AddGameObjectDamagedListener(GameObjectDamaged listener)
        {
            this.damagedListeners.Add(listener);
        }

        public void RemoveGameObjectDamagedListener(GameObjectDamaged listener)
        {
            this.damagedListeners.Remove(listener);
        }

        public Vector2? GetLaunchPosition(IPlayerWeapon forWeapon)
        {
            return this.Position;
        }

        /// <summary>
        /// Takes the damage off the hit points and tells the damaged listeners; dies at none left.
        /// </summary>
        public virtual void Damage(int damage, Vector2? damageOrigin)
        {
            if (this.IsDead)
            {
                return;
            }
            // Hit points may go negative: 3 hit points taking 5 damage leaves -2 and kills.
            this.HitPoints -= damage;
            // Loops over a copy, so a listener may add or remove listeners during the callback.
            foreach (GameObjectDamaged listener in new List<GameObjectDamaged>(this.damagedListeners))
            {
                listener(this, damage, damageOrigin);
            }
            // Listeners have already run, so they see the lowered hit points while the object is
            // still alive.
            if (this.HitPoints <= 0)
            {
                this.Kill();
            }
        }

        public void Detected()
        {
        }

        /// <summary>
        /// Kills the object when the world says it is out of bounds.
        /// </summary>
        protected bool KillIfOutOfBounds()
        {
            if (!this.worldObjects.IsOutOfBounds(this))
            {
                return false;
            }
            this.WentOutOfBounds = true;
            this.Kill();
            return true;
        }

        /// <summary>
        /// Moves toward the target by at most speed * deltaTime; true once there.
        /// </summary>
        protected bool MoveTowards(Vector2 target, float speed, float deltaTime)
        {
            // For example, from (0,0) toward (10,0) at speed 4 with deltaTime 1, the step 4 is
            // less than the distance 10, so the object moves to (4,0) and returns false. Starting
            // from (8,0), the step 4 is at least the distance 2, so it lands on (10,0) and returns
            // true.
            this.LastPosition = this.Position;
            Vector2 toTarget = target - this.Position;
            float distance = toTarget.Magnitude();
            float step = speed * deltaTime;
            // When already at the target, normalising is skipped and the previous heading is kept.
            if (distance > 0)
            {
                this.Forward = toTarget.Normalize();
            }
            this.Velocity = this.Forward * speed;
            // A speed of zero or less jumps straight to the target instead of never arriving.
            if (speed <= 0 || step >= distance)
            {
                this.Position = target;
                return true;
            }
            this.Position = this.Position + this.Forward * step;
            return false;
        }
    }
}
