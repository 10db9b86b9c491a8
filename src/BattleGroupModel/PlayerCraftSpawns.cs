using System;

namespace BattleGroupModel
{
    /// <summary>
    /// One entry of the player ships' spawn timeline: from Time on, these spawns are in force.
    /// </summary>
    [Serializable]
    public class PlayerCraftSpawns
    {
        public PlayerCraftSpawns()
        {
        }

        public float Time { get; set; }

        public PlayerCraftSpawn PlayerPosition1 { get; set; }

        public PlayerCraftSpawn PlayerPosition2 { get; set; }

        /// <summary>
        /// Only the two player positions hold a spawn; other positions are ignored.
        /// </summary>
        public void SetSpawn(PlayerCraftPosition position, PlayerCraftSpawn spawn)
        {
            if (position == PlayerCraftPosition.PlayerPosition1)
            {
                this.PlayerPosition1 = spawn;
            }
            else if (position == PlayerCraftPosition.PlayerPosition2)
            {
                this.PlayerPosition2 = spawn;
            }
        }

        internal PlayerCraftSpawn GetSpawn(PlayerCraftPosition position)
        {
            if (position == PlayerCraftPosition.PlayerPosition1)
            {
                return this.PlayerPosition1;
            }
            if (position == PlayerCraftPosition.PlayerPosition2)
            {
                return this.PlayerPosition2;
            }
            return null;
        }
    }
}
