/*
 * The reloading state: the weapon being reloaded and the state to return to afterwards, where
 * known.
 */
public class EnemyReloadState : EnemyState
{
    public EnemyWeapon weapon;
    public EnemyState nextState;

    public EnemyReloadState(HealthState health, EnemyWeapon reloadWeapon = null, EnemyState next = null) : base(health)
    {
        weapon = reloadWeapon;
        nextState = next;
    }

    public override Enemy.State State
    {
        get { return Enemy.State.Reloading; }
    }
}
