/*
 * An enemy that clings to a surface and strikes from it.
 */
public class EnemyBarnacle : Enemy
{
}
