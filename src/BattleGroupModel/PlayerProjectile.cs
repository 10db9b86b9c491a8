/*
 * Player shot model. The constructor aims it at its destination, and each Update moves it there at
 * the weapon's speed through MoveTowards. On arrival it explodes: it asks the world for enemies
 * within its damage radius and keeps only the nearest one when the weapon cannot hit several. It
 * then damages each remaining enemy by the weapon's damage for that enemy's category, reports a
 * hit or a miss to its parent weapon and kills itself. A shot that leaves the bounds before
 * arriving dies without exploding.
 */
using System.Collections.Generic;

namespace BattleGroupModel
{
    /// <summary>
    /// A player shot: flies to its destination at the weapon's ProjectileSpeed, then damages the
    /// enemies within its radius (only the nearest unless the weapon DamagesMultipleEnemies).
    /// </summary>
    public class PlayerProjectile : MovingObject, IPlayerProjectile
    {
        PlayerWeaponData data;
        List<OnAircraftAbouttoFire> aboutToFireListeners = new List<OnAircraftAbouttoFire>();

        public PlayerProjectile(IPlayerWeapon weapon, WorldObjects worldObjects, Vector2 position, Vector2 destination, PlayerWeaponData weaponData, bool doubleDamage, bool expandedAOE, int salvoCount)
            : base(worldObjects, GameObjectType.PlayerProjectile, position)
        {
            this.ParentWeapon = weapon;
            this.data = weaponData;
            this.Destination = destination;
            this.DoubleDamage = doubleDamage;
            this.ExpandedAOE = expandedAOE;
            this.SalvoCount = salvoCount;
            // Aiming at its own start position keeps the base heading of +x.
            Vector2 direction = destination - position;
            if (direction.Magnitude() > 0)
            {
                this.Forward = direction.Normalize();
            }
            // This must come after data is set, because Speed reads it.
            this.Velocity = this.Forward * this.Speed;
        }

        public IPlayerWeaponData WeaponData
        {
            get { return this.data; }
        }

        public float Speed
        {
            get { return this.data.ProjectileSpeed; }
        }

        public float DamageRadius
        {
            // For example, a weapon radius of 5 becomes 10 with ExpandedAOE.
            get { return this.ExpandedAOE ? this.data.WeaponRadius * 2f : this.data.WeaponRadius; }
        }

        public bool HitEnemy { get; private set; }

        public bool AtDestination { get; private set; }

        public bool DoubleDamage { get; private set; }

        public bool ExpandedAOE { get; private set; }

        public int SalvoCount { get; private set; }

        public Vector2 Destination { get; private set; }

        public IPlayerWeapon ParentWeapon { get; private set; }

        public IEnemy Target { get; set; }

        public override void Update(float deltaTime)
        {
            if (this.IsDead)
            {
                return;
            }
            this.LifeTime += deltaTime;

            // A speed of zero or less also counts as arrival, so such a shot explodes on its first
            // update.
            if (this.MoveTowards(this.Destination, this.Speed, deltaTime))
            {
                this.AtDestination = true;
                this.Explode();
                return;
            }

            // Only reached on frames where the shot did not arrive.
            this.KillIfOutOfBounds();
        }

        public void AddOnAircraftAbouttoFire(OnAircraftAbouttoFire listener)
        {
            this.aboutToFireListeners.Add(listener);
        }

        public void RemoveAircraftAbouttoFire(OnAircraftAbouttoFire listener)
        {
            this.aboutToFireListeners.Remove(listener);
        }

        void Explode()
        {
            List<IEnemy> enemies = this.worldObjects.GetEnemiesNear(this.Position, this.DamageRadius);
            // With zero or one enemy there is nothing to narrow.
            if (!this.data.DamagesMultipleEnemies && enemies.Count > 1)
            {
                // A tie keeps the enemy that comes earlier in the list, since only a strictly
                // closer enemy replaces it.
                IEnemy nearest = enemies[0];
                foreach (IEnemy enemy in enemies)
                {
                    if ((enemy.Position - this.Position).Magnitude() < (nearest.Position - this.Position).Magnitude())
                    {
                        nearest = enemy;
                    }
                }
                enemies = new List<IEnemy>() { nearest };
            }

            foreach (IEnemy enemy in enemies)
            {
                int damage = this.data.GetDamage(enemy.Category);
                // The doubling applies after the category lookup, so 7 becomes 14.
                enemy.Damage(this.DoubleDamage ? damage * 2 : damage, this.Position);
            }

            this.HitEnemy = enemies.Count > 0;
            if (this.HitEnemy)
            {
                this.ParentWeapon.ProjectileHit(this);
            }
            else
            {
                this.ParentWeapon.ProjectileMissed(this);
            }
            // The kill comes after the report, so the weapon sees the projectile still alive with
            // HitEnemy already set.
            this.Kill();
        }
    }
}
