/*
 * A jumper attacking from its waypoint.
 */
public class AttackStateJumper : EnemyAttackState
{
    public AttackStateJumper(HealthState health) : base(health)
    {
    }
}
