/*
 * The dread bomb boss, which area damage from projectiles does not hurt.
 */
public class DreadBombBoss : BaseDamageable
{
}
