using BattleGroupModel;

/// <summary>
/// The view of an enemy craft: follows its model until killed.
/// </summary>
public class EnemyCraftView : ModelView<EnemyCraft>
{
}
