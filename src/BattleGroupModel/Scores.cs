/*
 * Accumulates one session's combat counters through internal event methods: spawns raise
 * MaxPoints, kills raise TotalPoints and player losses lower it. A new instance starts every
 * counter at zero, and nothing resets them.
 */
using System.Collections.Generic;

namespace BattleGroupModel
{
    public class Scores
    {
        public Scores()
        {
        }

        public int NumMissiles
        {
            get;
            private set;
        }

        public int NumPlanes
        {
            get;
            private set;
        }

        public int NumMissilesSpawned
        {
            get;
            private set;
        }

        public int NumPlanesSpawned
        {
            get;
            private set;
        }

        public int PlayerMissilesLaunched
        {
            get;
            private set;
        }

        public int PlayerMissileHits
        {
            get;
            private set;
        }

        public int PlayerMissileMisses
        {
            get;
            private set;
        }

        public int PlayerCraftDamagedReceived
        {
            get;
            private set;
        }

        public int PlayerCraftKilled
        {
            get;
            private set;
        }

        public int TotalPoints
        {
            get;
            private set;
        }

        /// <summary>
        /// Sum of what every spawn could yield: 1 per missile plus each plane's score, e.g. three
        /// missiles and a plane worth 50 give 53.
        /// </summary>
        public int MaxPoints
        {
            get;
            private set;
        }

        /// <summary>
        /// One entry per damage event, so a craft hit twice appears twice.
        /// </summary>
        public List<EnemyCraftDamageInfo> DamagedEnemyCrafts = new List<EnemyCraftDamageInfo>();

        internal void MissileSpawned()
        {
            this.MaxPoints++;
            this.NumMissilesSpawned++;
        }

        internal void PlaneSpawned(int score)
        {
            this.MaxPoints += score;
            this.NumPlanesSpawned++;
        }

        internal void MissileKilled(EnemyMissileLaunchType launchType)
        {
            // Each missile kill is worth 1 point, the same 1 that MissileSpawned adds to
            // MaxPoints.
            this.TotalPoints++;
            this.NumMissiles++;
        }

        internal void EnemyCraftKilled(EnemyType enemyType, int score)
        {
            this.NumPlanes++;
            this.TotalPoints += score;
        }

        internal void EnemyCraftDamaged(EnemyType enemyType, int damage)
        {
            DamagedEnemyCrafts.Add(new EnemyCraftDamageInfo() { Damage = damage, EnemyType = enemyType });
        }


        internal void PlayerMissileLaunched()
        {
            this.PlayerMissilesLaunched++;
        }

        internal void PlayerMissileExploded(int targetsHit)
        {
            // Any positive target count scores a single hit, e.g. 3 targets adds 1; zero or less
            // counts as a miss.
            if (targetsHit > 0)
            {
                this.PlayerMissileHits++;
            }
            else
            {
                this.PlayerMissileMisses++;
            }
        }

        internal void PlayerCraftDamaged(int damage)
        {
            PlayerCraftDamagedReceived += damage;
        }

        internal void PlayerCraftDestroyed(int pointsLost)
        {
            this.PlayerCraftKilled++;
            // No floor is applied, so TotalPoints can go negative, e.g. 0 minus 20 gives -20.
            this.TotalPoints -= pointsLost;
        }
    }
}
