/*
 * Running counts of the level being played: enemies spawned, and enemies killed after being
 * countered or without.
 */
public class LevelState
{
    public static LevelState Current = new LevelState();

    public int spawnedEnemyCount;
    public int killCountCountered;
    public int killCountUncountered;

    public void IncrementSpawnedEnemyCount()
    {
        spawnedEnemyCount++;
    }

    public void IncrementWaveEnemyKillCountByCountered()
    {
        killCountCountered++;
    }

    public void IncrementWaveEnemyKillCountByUncountered()
    {
        killCountUncountered++;
    }
}
