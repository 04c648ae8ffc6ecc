/*
 * A guardian that has noticed the player.
 */
public class AlertStateGuardian : EnemyState
{
    public AlertStateGuardian(HealthState health) : base(health)
    {
    }

    public override Enemy.State State
    {
        get { return Enemy.State.Alerted; }
    }
}
