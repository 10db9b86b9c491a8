using System;
using System.Collections.Generic;

namespace BattleGroupModel
{
    /// <summary>
    /// The player ship an enemy fires at, and the shots of each attack.
    /// </summary>
    [Serializable]
    public class PlayerCraftTarget
    {
        public PlayerCraftTarget()
        {
        }

        public PlayerCraftTarget(PlayerCraftTarget other)
        {
            this.PlayerCraftPosition = other.PlayerCraftPosition;
            this.FireSpread = other.FireSpread == null ? null : new List<FireSpread>(other.FireSpread);
        }

        public PlayerCraftPosition PlayerCraftPosition { get; set; }

        public List<FireSpread> FireSpread { get; set; }
    }
}
