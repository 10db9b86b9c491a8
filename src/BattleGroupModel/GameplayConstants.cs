/*
 * An empty serializable class that carries no data.
 */
using System;

namespace BattleGroupModel
{
    [Serializable]
    public class GameplayConstants
    {
        public GameplayConstants()
        {
        }
    }
}
