using BattleGroupModel;

/// <summary>
/// The view of a player projectile: follows its model until killed.
/// </summary>
public class PlayerProjectileView : ModelView<PlayerProjectile>
{
}
