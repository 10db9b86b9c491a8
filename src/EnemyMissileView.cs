using BattleGroupModel;

/// <summary>
/// The view of an enemy missile: follows its model until killed.
/// </summary>
public class EnemyMissileView : ModelView<EnemyMissile>
{
}
