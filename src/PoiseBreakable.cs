/*
 * A breakable that keeps its poise: projectiles aimed at the player break it.
 */
public class PoiseBreakable : BaseDamageable
{
}
