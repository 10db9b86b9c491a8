/*
 * Holds the two formation shapes. ProceduralFormation is a list of positions tied to one enemy
 * type. NamedFormation is looked up by Name, and ProceduralEnemySpawnsData uses its position count
 * as ships per formation. PositionInfo adds a per-position DontFire flag to an iVector2 offset.
 */
using System;
using System.Collections.Generic;

namespace BattleGroupModel
{
    [Serializable]
    public class ProceduralFormations
    {
        public ProceduralFormations()
        {
        }

        public List<ProceduralFormation> Formations { get; set; }
    }

    [Serializable]
    public class NamedFormations
    {
        public NamedFormations()
        {
        }

        public List<NamedFormation> Formations { get; set; }
    }

    [Serializable]
    public class ProceduralFormation
    {
        public ProceduralFormation()
        {
        }

        public EnemyType EnemyType { get; set; }

        public List<iVector2> Positions { get; set; }

        public float Difficulty { get; set; }
    }

    [Serializable]
    public class NamedFormation
    {
        public NamedFormation()
        {
        }

        public string Name { get; set; }

        public List<PositionInfo> Positions { get; set; }

        public float Difficulty { get; set; }
    }

    [Serializable]
    public class PositionInfo : iVector2
    {
        public PositionInfo()
        {
        }

        public bool DontFire { get; set; }
    }
}
