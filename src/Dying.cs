/*
 * An enemy dying, and what killed it.
 */
public class Dying : EnemyState
{
    public BaseDamageable.DamageSource deathType;

    /// <summary>
    /// Without a source the death type is Unknown; whatever the source, this state reports
    /// Enemy.State.Die.
    /// </summary>
    public Dying(HealthState health, BaseDamageable.DamageSource source = BaseDamageable.DamageSource.Unknown) : base(health)
    {
        deathType = source;
    }

    public override Enemy.State State
    {
        get { return Enemy.State.Die; }
    }
}
