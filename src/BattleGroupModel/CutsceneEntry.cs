/*
 * Serializable cutscene entry type that has no members yet.
 */
using System;

namespace BattleGroupModel
{
    [Serializable]
    public class CutsceneEntry
    {
    }
}
