/*
 * One state of an enemy's state machine as Enemy.SwitchState takes it: the enemy's health state
 * while in it and the Enemy.State it puts the enemy in.
 */
public class EnemyState
{
    public HealthState healthState;

    public EnemyState(HealthState health)
    {
        healthState = health;
    }

    public virtual Enemy.State State
    {
        get { return Enemy.State.Idle; }
    }
}
