/*
 * Holds a damage amount and an enemy type, both settable.
 */
namespace BattleGroupModel
{
    public class EnemyCraftDamageInfo
    {
        public EnemyCraftDamageInfo()
        {
        }

        public int Damage { get; set; }

        public EnemyType EnemyType { get; set; }
    }
}
