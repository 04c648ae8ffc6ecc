/*
 * A boss attacking; a death-blow attack knows after how long its blow lands.
 */
public class Attacking : EnemyAttackState
{
    public float? deathBlowEventTime;

    public Attacking(HealthState health, float? deathBlowTime = null) : base(health)
    {
        deathBlowEventTime = deathBlowTime;
    }
}
