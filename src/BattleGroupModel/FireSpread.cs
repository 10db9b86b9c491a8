using System;

namespace BattleGroupModel
{
    /// <summary>
    /// One shot of an attack: the shot goes midway between LeftDegrees and RightDegrees off the
    /// line to the target (counter-clockwise positive).
    /// </summary>
    [Serializable]
    public class FireSpread
    {
        public FireSpread()
        {
        }

        public float LeftDegrees { get; set; }

        public float RightDegrees { get; set; }
    }
}
