/*
 * A plain enemy reloading.
 */
public class ReloadState : EnemyReloadState
{
    /// <summary>
    /// Hands health, optional reload weapon and next state straight to EnemyReloadState.
    /// </summary>
    public ReloadState(HealthState health, EnemyWeapon reloadWeapon = null, EnemyState next = null) : base(health, reloadWeapon, next)
    {
    }
}
