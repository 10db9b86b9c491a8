/*
 * Records a world scroll direction that starts at a given phase and time; PostDeserialize is an
 * empty interface hook.
 */
using System;

namespace BattleGroupModel
{
    [Serializable]
    public class WorldMovement : IWorldMovement, IPostDeserialize
    {
        public WorldMovement()
        {
        }

        public float Time { get; set; }

        public int Phase { get; set; }

        public iVector2 Direction { get; set; }

        #region IPostDeserialize implementation

        public void PostDeserialize()
        {
        }

        #endregion
    }
}
