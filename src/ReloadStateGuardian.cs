/*
 * A guardian reloading.
 */
public class ReloadStateGuardian : EnemyReloadState
{
    public ReloadStateGuardian(HealthState health) : base(health)
    {
    }
}
