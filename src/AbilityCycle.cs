/*
 * A damageable ability pickup that cycles the player's abilities when hit.
 */
public class AbilityCycle : BaseDamageable
{
}
