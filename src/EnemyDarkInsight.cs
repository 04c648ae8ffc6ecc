/*
 * The dark insight crown enemy; its book-of-life ending reaches bookOfLifeEndingRadius.
 */
public class EnemyDarkInsight : Enemy
{
    public float bookOfLifeEndingRadius;
}
