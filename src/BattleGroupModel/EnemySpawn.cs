using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace BattleGroupModel
{
    [Serializable]
    public class EnemySpawn : IPostDeserialize
    {
        public EnemySpawn()
        {
            this.Waypoints = new List<Waypoint>();
            this.Target = new PlayerCraftTarget() { PlayerCraftPosition = PlayerCraftPosition.PlayerPosition1 };
        }

        /// <summary>
        /// Deep copy of vectors, target and waypoints so editing the copy leaves the source intact.
        /// OffsetPosition, FirstWaypoint, DestroyPhase, aimpoint, audio and score flags are not
        /// copied and take defaults.
        /// </summary>
        public EnemySpawn(EnemySpawn other)
        {
            this.Phase = other.Phase;
            this.EnemyType = other.EnemyType;
            // Assumes StartPosition is set on the source.
            this.StartPosition = new iVector2(other.StartPosition);
            this.Target = other.Target == null ? null : new PlayerCraftTarget(other.Target);
            this.Time = other.Time;
            this.Waypoints = new List<Waypoint>();
            this.Notes = other.Notes;
            this.InactiveUntilTime = other.InactiveUntilTime;
            this.InactiveUntilPhase = other.InactiveUntilPhase;
            this.MaximumShots = other.MaximumShots;
            this.InitialForward = other.InitialForward;
            this.SpawnEvery = other.SpawnEvery;
            this.TypetoSpawn = other.TypetoSpawn;
            this.IgnoreOutOfBounds = other.IgnoreOutOfBounds;
            foreach (Waypoint waypoint in other.Waypoints)
            {
                this.Waypoints.Add(new Waypoint(waypoint));
            }
        }

        /// <summary>
        /// This is used to annotate the spawn with a descriptive note
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Phase that the enemy will appear.
        /// </summary>
        public int Phase { get; set; }

        /// <summary>
        /// Time in phase that the enemy will appear.
        /// </summary>
        public float Time { get; set; }

        /// <summary>
        /// Type of enemy.
        /// </summary>
        public EnemyType EnemyType { get; set; }

        /// <summary>
        /// Start position of the enemy - directly spawned from this position.
        /// </summary>
        public iVector2 StartPosition { get; set; }

        /// <summary>
        /// This is the offset on the p31 res
        /// </summary>
        public iVector2 OffsetPosition { get; set; }

        /// <summary>
        /// Waypoints that the enemy will fly through.
        /// </summary>
        public List<Waypoint> Waypoints { get; set; }

        /// <summary>
        /// This is the first waypoint of the path
        /// </summary>
        public Waypoint FirstWaypoint { get; set; }

        /// <summary>
        /// If player is a target of the spawn, player will spawn directly behind with TargetOffset.
        /// </summary>
        public PlayerCraftTarget Target { get; set; }

        /// <summary>
        /// If set, determines the time when showing an aimpoint indicator as a hint of the spawned location.
        /// </summary>
        public float ShowAimpointHelperTime { get; set; }

        /// <summary>
        /// This hides the lead indicator for the missile target if this is set to true
        /// </summary>
        public bool HideMissileLeadTarget { get; set; }

        /// <summary>
        /// If set, determines the time a projectile is fired from the craft such that the lead indicator _starts_ to
        /// show the hint.
        /// </summary>
        public float ShowAimpointHelperOnProjectileTime { get; set; }

        /// <summary>
        /// Maximum shots from the enemy - ignored if null.
        /// </summary>
        public int? MaximumShots { get; set; }

        /// <summary>
        /// The craft is inactive until the given time.
        /// </summary>
        public float InactiveUntilTime { get; set; }

        /// <summary>
        /// The craft is inactive until the given phase.
        /// </summary>
        public float InactiveUntilPhase { get; set; }

        /// <summary>
        /// This is the initial forward of the craft when it is spawned - will be used instead of calculating the forward
        /// On spawn for the first leg - useful where the first leg is a direct line
        /// </summary>
        public iVector2 InitialForward { get; set; }

        /// <summary>
        /// Used for spawn type only, determines the frequency of the spawn.
        /// </summary>
        public float SpawnEvery { get; set; }

        /// <summary>
        /// If spawning things, this will be the type of thing to spawn
        /// </summary>
        public EnemyType TypetoSpawn { get; set; }

        /// <summary>
        /// If set, the enemy will destroy itself after the phase specified by this value.
        /// </summary>
        public int DestroyPhase { get; set; }

        /// <summary>
        /// If set, this stationary platform will spawn when this enemy is destroyed
        /// </summary>
        public string ReplaceWithStationaryOnDeath { get; set; }

        /// <summary>
        /// If p31Res is enabled, then this offset is added to the x and y position of the extra enemy so it spawns in centre.
        /// </summary>
        public iVector2 SpecialResOffset { get; set; }

        /// <summary>
        /// This will play a sound when this enemy is shot, or hit
        /// </summary>
        public PlayAudioType PlayAudioType { get; set; }

        /// <summary>
        /// This allows an enemy to ignore the out of bounds condition if it is True
        /// </summary>
        public bool IgnoreOutOfBounds { get; set; }

        /// <summary>
        /// This allows an enemy to not count towards the final score.
        /// </summary>
        public bool DontCountTowardsScore { get; set; }

        #region IPostDeserialize Members

        public void PostDeserialize()
        {
        }

        #endregion

        /// <summary>
        /// With specialRes the start is shifted by SpecialResOffset, which then must not be null.
        /// </summary>
        public iVector2 GetStartPosition(bool specialRes)
        {
            if (specialRes)
            {
                return this.StartPosition + this.SpecialResOffset;
            }
            else
            {
                return this.StartPosition;
            }

        }
    }

    /// <summary>
    /// Cache for enemy spawns, adds the absolute positions of the enemy planes to a cache.
    /// </summary>
    class EnemySpawnCache
    {
        Dictionary<EnemySpawn, EnemyPositions> positions;

        /// <summary>
        /// Pre-simulates each waypointed spawn's path at a fixed step so positions can be looked up
        /// by lifetime.
        /// </summary>
        public EnemySpawnCache(EnemySpawns spawns, WorldObjects worldObjects)
        {
            this.positions = new Dictionary<EnemySpawn, EnemyPositions>();
                        
            foreach (EnemySpawn spawn in spawns.EnemyEvents)
            {
                if (spawn.Waypoints.Count == 0)
                {
                    continue;
                }

                // Practice targets are left out, so lookups for them return null.
                if (spawn.EnemyType == EnemyType.PracticeTarget)
                {
                    // No practice target movements during gameplay.
                    continue;
                }

                EnemyCraftData craftData = worldObjects.GetData(spawn.EnemyType);
                if (craftData == null)
                {
                    continue;
                }

                float speed = craftData.Speed;
                float turnSpeed = craftData.ActualTurnSpeed;


                EnemyPositions spawnPositions = new EnemyPositions();
                // Fixed step of about 1/30 s; e.g. speed 60 moves 2 units per sample.
                float timeTick = 0.033333f;
                float timeSoFar = 0.0f;

                Vector2 position = (Vector2)spawn.StartPosition;
                // Without InitialForward the first heading points from start to the first
                // waypoint, which must resolve to a position.
                Vector2 forward = (Vector2)(spawn.InitialForward != null ? spawn.InitialForward : ((iVector2)worldObjects.GetPosition(spawn.Waypoints[0]).Value - spawn.StartPosition));

                int nextIndex = 0;
                // Stops when the craft leaves the world or passes its last waypoint, so the path
                // is finite.
                while (!worldObjects.IsOutOfBounds(position, Vector2.Zero, 0.0f) && nextIndex < spawn.Waypoints.Count)
                {
                    Waypoint nextWaypoint = spawn.Waypoints[nextIndex];
                    Vector2? nextWaypointPosition = worldObjects.GetPosition(nextWaypoint);

                    if (nextWaypointPosition != null)
                    {
                        Vector2? direction = TurnHelper.DirectionToTarget(nextWaypointPosition, position);
                        // A waypoint counts as reached once DirectionToTarget gives no direction, or
                        // when it lies inside the craft's turn and can't be reached; the loop then
                        // moves to the next one without advancing time.
                        if (direction.Value.Magnitude() < 0.1f || TurnHelper.IsInsideTurn(nextWaypointPosition.Value, position, forward.GetPerpendicular(), speed, turnSpeed))
                        {
                            ++nextIndex;
                            continue;
                        }
                    }
                    else
                    {
                        // Unresolvable waypoints are skipped instead of ending the path.
                        ++nextIndex;
                        continue;
                    }

                    TurnDir turnThisFrame = TurnDir.None;

                    // Heading turns toward the waypoint at most turnSpeed per tick; a null result
                    // keeps the old heading.
                    Vector2? nextForward = TurnHelper.GetTurn(timeTick, nextWaypointPosition.Value, turnSpeed, position, forward, forward.GetPerpendicular(), ref turnThisFrame);
                    if (nextForward != null)
                    {
                        forward = nextForward.Value;
                    }

                    position += forward.Normalize() * speed * timeTick;

                    // Each sample is stamped with the time before this step, so the first entry
                    // has time 0 but already-moved position.
                    spawnPositions.EnemyPositionList.Add(new EnemyPosition() { Time = timeSoFar, Position = position, Forward = forward.Normalize() });
                    timeSoFar += timeTick;
                }

                // Spawns are keys by reference; a duplicate spawn instance in the list throws
                // here.
                this.positions.Add(spawn, spawnPositions);
            }
        }

        public EnemyPositions GetPositionsForSpawn(EnemySpawn spawn)
        {
            if (!positions.ContainsKey(spawn))
            {
                return null;
            }
            else
            {
                return positions[spawn];
            }
        }
    }

    public class EnemyPositions
    {
        int currentIndex;

        public EnemyPositions()
        {
            this.EnemyPositionList = new List<EnemyPosition>();
        }

        public List<EnemyPosition> EnemyPositionList { get; set; }

        /// <summary>
        /// Returns the first sample at or after activeTime. Search starts from the last hit, so
        /// activeTime must not decrease between calls; returns false once past the end.
        /// </summary>
        internal bool GetPosition(float activeTime, ref Vector2 position, ref Vector2 forward)
        {
            for (int i = this.currentIndex; i < EnemyPositionList.Count; i++)
            {
                if (EnemyPositionList[i].Time >= activeTime)
                {
                    position = EnemyPositionList[i].Position;
                    forward = EnemyPositionList[i].Forward;
                    this.currentIndex = i;
                    return true;
                }
            }

            return false;
        }
    }

    public class EnemyPosition
    {
        public EnemyPosition()
        {
        }

        public float Time { get; set; }

        public Vector2 Position { get; set; }

        public Vector2 Forward { get; set; }
    }
}
