/*
 * An enemy run by a finite state machine; IsDead once killed.
 */
public class FSMEnemy : BaseDamageable
{
    public bool IsDead
    {
        get { return !GetIsAlive(); }
    }
}
