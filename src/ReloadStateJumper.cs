/*
 * A jumper reloading on its waypoint.
 */
public class ReloadStateJumper : EnemyReloadState
{
    public ReloadStateJumper(HealthState health, EnemyWeapon reloadWeapon = null, EnemyState next = null) : base(health, reloadWeapon, next)
    {
    }
}
