using System;
using System.Collections.Generic;
using System.Linq;

namespace BattleGroupModel
{
    /// <summary>
    /// The player ships' spawn timeline. The entry in force at a time is the last one whose Time
    /// has come (the first one before that); entries carry no phase, so the phase does not change
    /// the answer.
    /// </summary>
    [Serializable]
    public class PlayerCraftSpawnsList
    {
        [NonSerialized]
        List<PlayerCraftSpawns> ordered;

        public PlayerCraftSpawnsList()
        {
            this.Spawns = new List<PlayerCraftSpawns>();
        }

        public List<PlayerCraftSpawns> Spawns { get; set; }

        public bool PrimaryShipAbility1Unlocked { get; set; }

        public bool PrimaryShipAbility2Unlocked { get; set; }

        public bool SecondaryShipAbility1Unlocked { get; set; }

        public bool SecondaryShipAbility2Unlocked { get; set; }

        public void UpdateCache()
        {
            this.ordered = this.Spawns.OrderBy(x => x.Time).ToList();
        }

        /// <summary>
        /// Seconds from the entry in force to the next one, 0 when there is none.
        /// </summary>
        public float GetTransitionTime(int phase, float phaseTime)
        {
            int index = this.GetIndex(phaseTime);
            if (index < 0 || index + 1 >= this.ordered.Count)
            {
                return 0f;
            }
            return this.ordered[index + 1].Time - this.ordered[index].Time;
        }

        /// <summary>
        /// The position moved from the entry in force toward the next entry's position; normalizedTime
        /// gets how far along (0 to 1, 1 when there is no next entry).
        /// </summary>
        public Vector2? GetTransition(int phase, float phaseTime, PlayerCraftPosition playerCraftPosition, ref float normalizedTime)
        {
            int index = this.GetIndex(phaseTime);
            if (index < 0)
            {
                return null;
            }

            PlayerCraftSpawn current = this.ordered[index].GetSpawn(playerCraftPosition);
            if (current == null || current.CraftType == PlayerCraftType.None || current.TruePosition == null)
            {
                return null;
            }

            Vector2 from = (Vector2)current.TruePosition;
            PlayerCraftSpawn next = index + 1 < this.ordered.Count ? this.ordered[index + 1].GetSpawn(playerCraftPosition) : null;
            if (next == null || next.TruePosition == null)
            {
                normalizedTime = 1f;
                return from;
            }

            float duration = this.ordered[index + 1].Time - this.ordered[index].Time;
            float t = duration <= 0 ? 1f : (phaseTime - this.ordered[index].Time) / duration;
            normalizedTime = Math.Max(0f, Math.Min(1f, t));
            return from + ((Vector2)next.TruePosition - from) * normalizedTime;
        }

        public bool IsDisabled(int phase, float phaseTime, PlayerCraftPosition playerCraftPosition)
        {
            PlayerCraftSpawn spawn = this.GetSpawn(phaseTime, playerCraftPosition);
            return spawn != null && spawn.Disabled;
        }

        public Vector2? GetPosition(int phase, float phaseTime, PlayerCraftPosition playerCraftPosition)
        {
            PlayerCraftSpawn spawn = this.GetSpawn(phaseTime, playerCraftPosition);
            if (spawn == null || spawn.CraftType == PlayerCraftType.None || spawn.TruePosition == null)
            {
                return null;
            }
            return (Vector2)spawn.TruePosition;
        }

        PlayerCraftSpawn GetSpawn(float phaseTime, PlayerCraftPosition playerCraftPosition)
        {
            int index = this.GetIndex(phaseTime);
            return index < 0 ? null : this.ordered[index].GetSpawn(playerCraftPosition);
        }

        int GetIndex(float phaseTime)
        {
            if (this.ordered == null)
            {
                this.UpdateCache();
            }
            if (this.ordered.Count == 0)
            {
                return -1;
            }

            int index = 0;
            for (int i = 1; i < this.ordered.Count; i++)
            {
                if (this.ordered[i].Time <= phaseTime)
                {
                    index = i;
                }
            }
            return index;
        }
    }
}
