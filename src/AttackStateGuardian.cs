/*
 * A guardian attacking.
 */
public class AttackStateGuardian : EnemyAttackState
{
    public AttackStateGuardian(HealthState health) : base(health)
    {
    }
}
