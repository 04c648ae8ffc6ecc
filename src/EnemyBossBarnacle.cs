/*
 * The barnacle boss: it dies through its own death animation rather than a plain hit.
 */
public class EnemyBossBarnacle : Enemy
{
}
