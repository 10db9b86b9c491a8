/*
 * Holds a level's spawn events and limits, plus a cache of precomputed enemy paths that is never
 * serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

namespace BattleGroupModel
{
    [Serializable]
    public class EnemySpawns
    {
        public EnemySpawns()
        {
            this.EnemyEvents = new List<EnemySpawn>();
            this.LevelXPMultiplier = 1.0f;
        } 

        public List<EnemySpawn> EnemyEvents { get; set; }

        public int MaxMissilesOneShip { get; set; }

        public int MaxMissilesTwoShip { get; set; }

        public MaxShips MaxShips { get; set; }

        public float LevelXPMultiplier { get; set; }

        public int InitialHealth { get; set; }


        [NonSerialized]
        EnemySpawnCache cache;

        /// <summary>
        /// Call after loading or editing EnemyEvents; this replaces any earlier cache by
        /// re-simulating the spawns' paths.
        /// </summary>
        public void UpdateCache(WorldObjects worldObjects)
        {
            this.cache = new EnemySpawnCache(this, worldObjects);
        }

        public EnemyPositions GetMovementCacheForSpawn(EnemySpawn spawn)
        {
            // Null until UpdateCache runs, and for spawns the cache skipped, such as ones without
            // waypoints.
            return this.cache == null ? null : this.cache.GetPositionsForSpawn(spawn);
        }
    }
}
