/*
 * An enemy firing whatever it still has (a disarmed shocker's discharge).
 */
public class FireState : EnemyAttackState
{
    public FireState(HealthState health) : base(health)
    {
    }
}
