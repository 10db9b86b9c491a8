/*
 * Member-less base type, used as the target argument of enemies and missiles.
 */
namespace BattleGroupModel
{
    public class BGGameObject
    {
    }
}
