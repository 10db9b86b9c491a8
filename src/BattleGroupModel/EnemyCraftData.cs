/*
 * Serializable settings for one enemy type, looked up by EnemyType in EnemyFactory. EnemyCraft
 * reads from it hit points, size, speed, ActualTurnSpeed, attack interval, radius, category,
 * damage, and the missile type, missile damage type, BombDampen and IgnoreEnemyHit that it passes
 * to each missile.
 */
using System;
using System.Collections.Generic;

namespace BattleGroupModel
{
    /// <summary>
    /// One enemy type's data. Speed is in units per second, ActualTurnSpeed in degrees per second,
    /// TimeBetweenAttacks in seconds (0 never fires), Damage is what each of its missiles does.
    /// </summary>
    [Serializable]
    public class EnemyCraftData : IEnemyCraftData
    {
        public EnemyCraftData()
        {
        }

        /// <summary>
        /// Replaces the missile's default damage of 1 only when above 0.
        /// </summary>
        public int Damage { get; set; }

        public EnemyType EnemyType { get; set; }

        public EnemyVelocity EnemyVelocity { get; set; }

        public int LaunchesPerAttack { get; set; }

        public float DamageRange { get; set; }

        public float TimeBetweenAttacks { get; set; }

        public float TimeBetweenLaunches { get; set; }

        /// <summary>
        /// EnemyCraft moves at this value unchanged; GetIncreasedEnemySpeed returns a scaled value
        /// and leaves this one as it is.
        /// </summary>
        public float Speed { get; set; }

        public int HitPoints { get; set; }

        public int Radius { get; set; }

        public EnemyMissileType EnemyMissileType { get; set; }

        public EnemyMissileDamageType EnemyMissileDamageType { get; set; }

        public EnemyMissileType SecondaryEnemyMissileType { get; set; }

        public EnemyMissileDamageType SecondaryEnemyMissileDamageType { get; set; }

        public float SecondaryTimeBetweenAttacks { get; set; }

        public float SecondaryTimeBetweenLaunches { get; set; }

        public int SecondaryLaunchesPerAttack { get; set; }

        public float MaximumRange { get; set; }

        public float SecondaryMaximumRange { get; set; }

        public float TurnSpeed { get; set; }

        public Category EnemyCategory { get; set; }

        /// <summary>
        /// EnemyCraft uses this as its bound size.
        /// </summary>
        public float Size { get; set; }

        public bool IgnoreDamage { get; set; }

        public bool GoLowOnBombRun { get; set; }

        public int BombsPerPass { get; set; }

        public float BombOffset { get; set; }

        public float BombDampen { get; set; }

        public bool IgnoreEnemyHit { get; set; }

        public bool SecondaryModeDuringBombingRun { get; set; }

        public List<LaunchPositionForward> LaunchPositions { get; set; }

        public List<LaunchPositionForward> SecondaryLaunchPositions { get; set; }

        public string AttachmentName { get; set; }

        public iVector2 AttachmentPosition { get; set; }

        public iVector2 TurretPosition { get; set; }

        public float TurretSize { get; set; }

        public float SecondaryModeBeforeLaunchTime { get; set; }

        public bool CanOnlyDamageInSecondaryMode { get; set; }

        public bool TurretVisibleInSecondaryOnly { get; set; }

        public bool StopAndFireAtFinalDestination { get; set; }

        public int Score { get; set; }

        public iVector2 WingtipOffset { get; set; }

        public bool IgnoreForEndOfPhase { get; set; }

        /// <summary>
        /// The turn rate EnemyCraft steers with; EnemyCraft does not read TurnSpeed.
        /// </summary>
        public float ActualTurnSpeed { get; set; }

        public int PointValue { get; set; }

        /// <summary>
        /// Speed raised by increaseAmount percent.
        /// </summary>
        public float GetIncreasedEnemySpeed(int increaseAmount)
        {
            // Example: Speed 80 with an increase of 25 gives 80 × 1.25 = 100. An increase of -100
            // gives 0, and anything below that gives a negative speed.
            return this.Speed * (1f + increaseAmount / 100f);
        }
    }
}
