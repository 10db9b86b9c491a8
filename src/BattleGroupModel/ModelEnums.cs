/*
 * Declares enums shared across the model, plus a delegate type that takes an IEnemyMissile.
 */
namespace BattleGroupModel
{
    public delegate void BombMissedTargetDelegate(IEnemyMissile missile);

    /// <summary>
    /// Nine cells of a three-by-three grid in row order, so the underlying values run from 0 at top
    /// left to 8 at bottom right.
    /// </summary>
    public enum ShipPositionType
    {
        TopLeft,
        TopMiddle,
        TopRight,
        MiddleLeft,
        MiddleMiddle,
        MiddleRight,
        BottomLeft,
        BottomMiddle,
        BottomRight
    }

    public enum Category
    {
        None,
        Air,
        Surface,
        Subsurface,
        Land
    }

    public enum EnemyMissileType
    {
        None,
        Missile,
        Torpedo,
        Bomb,
        Shell,
        Bullet
    }

    public enum EnemyMissileDamageType
    {
        None,
        Normal,
        Heavy
    }

    /// <summary>
    /// Has the same member names in the same order as Category, so a value casts between the two
    /// enums with its name unchanged.
    /// </summary>
    public enum EnemyMissileLaunchType
    {
        None,
        Air,
        Surface,
        Subsurface,
        Land
    }

    public enum EnemyCraftMode
    {
        Primary,
        Secondary
    }

    public enum EnemyPathPosition
    {
        None
    }

    public enum Placement
    {
        None
    }

    public enum ConversationImageCharacter
    {
        None
    }
}
