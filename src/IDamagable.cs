/*
 * Anything an enemy's melee or particle weapon can hurt.
 */
public interface IDamagable
{
    void OnDamage(DamageContainer damage);
}
