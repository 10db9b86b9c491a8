/*
 * Holds a save game's lifetime counters and completion lists, and answers level-completion and
 * distinct-ship queries over them. Merge never adds two records together. Each counter takes the
 * larger of the two values. Each list is swapped for a copy of the other record's list when that
 * one ranks higher, so the smaller list's entries are dropped, not combined.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BattleGroupModel
{
    /// <summary>
    /// Lifetime counters of the save game. MissionsComplete gets a level name per completion
    /// (repeats count), MissionsCompleteIntact one per completion without losing a ship.
    /// </summary>
    [Serializable]
    public class GameplayStats
    {
        public GameplayStats()
        {
            // The lists start empty, so the queries and Merge work on a fresh instance without
            // further setup.
            this.MissionsComplete = new List<string>();
            this.MissionsCompleteIntact = new List<string>();
            this.ShipsUsed = new List<PlayerCraftType>();
        }

        public List<string> MissionsComplete { get; set; }

        public List<string> MissionsCompleteIntact { get; set; }

        public List<PlayerCraftType> ShipsUsed { get; set; }

        public int AircraftDestroyed { get; set; }

        public int MissilesDestroyed { get; set; }

        public int MissilesFired { get; set; }

        public int LandDestroyed { get; set; }

        public int ShipsDestroyed { get; set; }

        public int SubmergedDestroyed { get; set; }

        public int TorpedosDestroyed { get; set; }

        public bool IsLevelComplete(string levelName)
        {
            // The comparison is ordinal and ignores case, so "Harbour" matches "HARBOUR". A level
            // completed any number of times still answers true.
            return this.MissionsComplete.Any(x => string.Equals(x, levelName, StringComparison.OrdinalIgnoreCase));
        }

        public int UniqueShipsUsed()
        {
            // Duplicates collapse, so ShipsUsed [A, B, A] gives 2.
            return this.ShipsUsed.Distinct().Count();
        }

        /// <summary>
        /// Keeps the better of each counter and the longer of each list.
        /// </summary>
        public void Merge(GameplayStats other)
        {
            this.AircraftDestroyed = Math.Max(this.AircraftDestroyed, other.AircraftDestroyed);
            this.MissilesDestroyed = Math.Max(this.MissilesDestroyed, other.MissilesDestroyed);
            this.MissilesFired = Math.Max(this.MissilesFired, other.MissilesFired);
            this.LandDestroyed = Math.Max(this.LandDestroyed, other.LandDestroyed);
            this.ShipsDestroyed = Math.Max(this.ShipsDestroyed, other.ShipsDestroyed);
            this.SubmergedDestroyed = Math.Max(this.SubmergedDestroyed, other.SubmergedDestroyed);
            this.TorpedosDestroyed = Math.Max(this.TorpedosDestroyed, other.TorpedosDestroyed);

            if (other.MissionsComplete.Count > this.MissionsComplete.Count)
            {
                this.MissionsComplete = new List<string>(other.MissionsComplete);
            }
            if (other.MissionsCompleteIntact.Count > this.MissionsCompleteIntact.Count)
            {
                this.MissionsCompleteIntact = new List<string>(other.MissionsCompleteIntact);
            }
            // Ranks by distinct ships, not by length: [A, A, A] (1 distinct) loses to [A, B] (2)
            // even though it is longer.
            if (other.UniqueShipsUsed() > this.UniqueShipsUsed())
            {
                this.ShipsUsed = new List<PlayerCraftType>(other.ShipsUsed);
            }
        }
    }
}
