/*
 * Read-only time, phase and integer direction that describe one world movement.
 */
namespace BattleGroupModel
{
    using BattleGroupModel.Helpers;

    using UnityEngine;

    internal interface IWorldMovement
    {
        float Time { get; }

        int Phase { get; }

        iVector2 Direction { get; }
    }
}
