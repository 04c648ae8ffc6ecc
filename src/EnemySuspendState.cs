/*
 * An enemy hanging out of play until it is triggered.
 */
public class EnemySuspendState : EnemyState
{
    public EnemySuspendState(HealthState health) : base(health)
    {
    }

    public override Enemy.State State
    {
        get { return Enemy.State.Hidden; }
    }
}
