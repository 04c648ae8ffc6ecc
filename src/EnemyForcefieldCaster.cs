/*
 * An enemy that flies about casting forcefields.
 */
public class EnemyForcefieldCaster : Enemy
{
}
