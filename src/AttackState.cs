/*
 * A plain enemy attacking.
 */
public class AttackState : EnemyAttackState
{
    public AttackState(HealthState health) : base(health)
    {
    }
}
