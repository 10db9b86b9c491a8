/*
 * Describes placed scenery and enemy objects. StationaryObjectSpawn can be duplicated through its
 * copy constructor and gives signed draw sizes, where a flip turns into a negative scale.
 */
using System;

namespace BattleGroupModel
{
    [Serializable]
    public class StationaryObjectSpawn : IStationaryObjectSpawn, IPostDeserialize
    {
        public StationaryObjectSpawn()
        {
        }

        /// <summary>
        /// Copies the placement fields and builds a new iVector2 for Position rather than sharing
        /// the source's reference. Extraneous, FlipX and FlipY keep their defaults.
        /// </summary>
        public StationaryObjectSpawn(StationaryObjectSpawn other)
        {
            Name = other.Name;
            SpawnTime = other.SpawnTime;

            Position = new iVector2(other.Position);

            Phase = other.Phase;
            Rotation = other.Rotation;
            Size = other.Size;
            SizeY = other.SizeY;
            DrawOrder = other.DrawOrder;
            RandomMovement = other.RandomMovement;
        }

        public string Name { get; set; }

        public float SpawnTime { get; set; }

        public iVector2 Position { get; set; }

        public int Phase { get; set; }

        public float Rotation { get; set; }

        public float Size { get; set; }

        public float SizeY { get; set; }

        public int DrawOrder { get; set; }

        public bool RandomMovement { get; set; }

        public bool Extraneous { get; set; }

        public bool FlipX { get; set; }

        public bool FlipY { get; set; }

        /// <summary>
        /// Empty hook for the IPostDeserialize interface; nothing needs fixing up after loading.
        /// </summary>
        public void PostDeserialize()
        {
        }

        /// <summary>
        /// A SizeY of zero means the object is scaled uniformly by Size, e.g. Size 2, SizeY 0 and
        /// FlipY give -2.
        /// </summary>
        public float GetSizeY()
        {
            float sizeY = SizeY == 0 ? Size : SizeY;
            return FlipY ? -sizeY : sizeY;
        }
        
        /// <summary>
        /// A flip is expressed as a negative scale, e.g. Size 3 with FlipX gives -3.
        /// </summary>
        public float GetSizeX()
        {
            return FlipX ? -Size : Size;
        }
    }

    [Serializable]
    public class StationaryObjectSpawnInfo
    {
        public StationaryObjectSpawnInfo()
        {
        }

        public string Name { get; set; }

        public iVector2 Position { get; set; }

        public float Size { get; set; }
        
        public float Rotation { get; set; }
        
        public int Z { get; set; }
        
        public bool FlipX { get; set; }

        public bool FlipY { get; set; }
    }

    [Serializable]
    public class EnemyObjectSpawnInfo
    {
        public EnemyObjectSpawnInfo()
        {
        }

        public EnemyType EnemyType { get; set; }

        public iVector2 Position { get; set; }
        
        public float Rotation { get; set; }
    }
}
