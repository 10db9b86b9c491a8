/*
 * Result codes for a waypoint helper, covering missing inputs and completion.
 */
namespace BattleGroupModel.Helpers
{
    public enum WaypointHelperResult
    {
        NoCrafts,
        CantFindCraft,
        ThisWayPointNull,
        CurrentDirNull,
        EndOfFunc,
    }
}
