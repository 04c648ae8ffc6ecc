/*
 * A damageable that says whether it is always knocked back when a hit kills it.
 */
public interface IOnDeath
{
    bool AlwaysBeKnockbackedOnDeath();
}
