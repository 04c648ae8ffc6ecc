/*
 * The rest of EnemyWave: its place in the encounter (ID, waveIndex), whether it is spawned or
 * cleared, its spawners as the encounter reads them (enemies), and the enemies that leave it.
 */
public partial class EnemyWave : Struct.IIdentified
{
    public int waveIndex;
    public bool isSpawned;
    public bool isCleared;

    public string ID
    {
        get { return waveID; }
    }

    public EnemySpawner[] enemies
    {
        get { return _enemySpawner != null ? _enemySpawner.ToArray() : new EnemySpawner[0]; }
    }

    public bool IsWaveActive()
    {
        return isSpawned && !isCleared;
    }

    public LevelState GetCurrentLevelState()
    {
        return LevelState.Current;
    }

    /// <summary>An enemy moved to another wave no longer counts here unless it already died.</summary>
    public void RemoveSpawnList(Enemy e)
    {
        if (enemyDict != null && enemyDict.TryGetValue(e, out bool dead))
        {
            enemyDict.Remove(e);
            if (!dead)
            {
                enemiesRemaining--;
            }
        }
    }
}
