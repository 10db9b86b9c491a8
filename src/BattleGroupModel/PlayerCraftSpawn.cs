using System;

namespace BattleGroupModel
{
    /// <summary>
    /// A player ship of one entry of the spawn timeline and where it sits.
    /// </summary>
    [Serializable]
    public class PlayerCraftSpawn : IPlayerCraftSpawn
    {
        public PlayerCraftSpawn(PlayerCraftType craftType, iVector2 position)
        {
            this.CraftType = craftType;
            this.TruePosition = position;
        }

        public iVector2 TruePosition { get; set; }

        public PlayerCraftType CraftType { get; set; }

        public ShipOffsetPlacement ShipOffsetPlacement { get; set; }

        public ShipHelpPlacement ShipHelpPlacement { get; set; }

        public bool Disabled { get; set; }

        public bool VerticalMovement { get; set; }

        public bool FlipTutorialPointer { get; set; }
    }
}
