/*
 * A stunned guardian.
 */
public class StunStateGuardian : EnemyState
{
    /// <summary>
    /// Enemy state that reports Stunned, built from the given health state.
    /// </summary>
    public StunStateGuardian(HealthState health) : base(health)
    {
    }

    public override Enemy.State State
    {
        get { return Enemy.State.Stunned; }
    }
}
