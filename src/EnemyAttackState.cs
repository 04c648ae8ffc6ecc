/*
 * The attacking state; rotatingTurret tells whether hover turrets keep turning to their target
 * while they attack.
 */
public class EnemyAttackState : EnemyState
{
    public static bool rotatingTurret = true;

    public EnemyAttackState(HealthState health) : base(health)
    {
    }

    public override Enemy.State State
    {
        get { return Enemy.State.Attacking; }
    }
}
