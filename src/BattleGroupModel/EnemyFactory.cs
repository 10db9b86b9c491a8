/*
 * Builds EnemyCraft objects from spawns, pairs each one with the data for its type, and announces
 * each new craft.
 */
using System.Collections.Generic;
using System.Linq;

namespace BattleGroupModel
{
    /// <summary>
    /// Creates enemies with the data of their EnemyType and announces them through
    /// EnemyAddedListener.
    /// </summary>
    public class EnemyFactory : IEnemyFactory
    {
        List<EnemyCraftData> enemyData;

        public EnemyFactory(List<EnemyCraftData> enemyData)
        {
            this.enemyData = enemyData;
        }

        public EnemyCraftData GetData(EnemyType type)
        {
            // Returns the first entry with the type, or null when none matches. A null then
            // reaches the EnemyCraft constructor, whose first read of HitPoints throws a
            // NullReferenceException.
            return this.enemyData.FirstOrDefault(x => x.EnemyType == type);
        }

        public IEnemyCraft CreateObject(WorldObjects worldObjects, EnemySpawn enemySpawn)
        {
            EnemyCraft craft = new EnemyCraft(worldObjects, enemySpawn, this.GetData(enemySpawn.EnemyType));
            // The listener runs after construction and before the caller receives the craft.
            worldObjects.EnemyAddedListener.Invoke(craft);
            return craft;
        }
    }
}
