/*
 * A guardian standing watch.
 */
public class IdleStateGuardian : EnemyState
{
    /// <summary>
    /// The health state is handed unchanged to the EnemyState base constructor.
    /// </summary>
    public IdleStateGuardian(HealthState health) : base(health)
    {
    }

    /// <summary>
    /// Reports Idle for any health state, Dead included.
    /// </summary>
    public override Enemy.State State
    {
        get { return Enemy.State.Idle; }
    }
}
