/*
 * Describes one step of an enemy's route: a fixed position or a player craft to head for, whether
 * to fire, and a random wait range. The copy constructor gives the copy its own Position.
 */
using System;

namespace BattleGroupModel
{
    [Serializable]
    public class Waypoint : IPostDeserialize
    {
        public Waypoint()
        {
            // None marks a waypoint that targets no player craft.
            this.PlayerCraftPosition = PlayerCraftPosition.None;
        }

        public Waypoint(Waypoint other)
        {
            // A null Position is left null instead of being copied.
            if (other.Position != null)
            {
                this.Position = new iVector2(other.Position);
            }

            this.PlayerCraftPosition = other.PlayerCraftPosition;
            this.FireWeapon = other.FireWeapon;
            this.RandomTimeToWaitMax = other.RandomTimeToWaitMax;
            this.RandomTimeToWaitMin = other.RandomTimeToWaitMin;
        }

        public iVector2 Position { get; set; }

        public PlayerCraftPosition PlayerCraftPosition { get; set; }

        public bool FireWeapon { get; set; }

        public float RandomTimeToWaitMax { get; set; }

        public float RandomTimeToWaitMin { get; set; }

        public void PostDeserialize()
        {
        }
    }
}
