/*
 * The rest of EnemyEncounter: the wave running now (-1 before the first) and the enemies left.
 */
public partial class EnemyEncounter
{
    public int _waveIndex = -1;
    public int _enemiesRemaining;
}
