/*
 * The rest of EnemyEncounter: the wave running now (-1 before the first) and the enemies left,
 * and the wait for a spawned wave to be cleared while the exit gates count its enemies down.
 */
using System.Collections;

public partial class EnemyEncounter
{
    public int _waveIndex = -1;
    public int _enemiesRemaining;

    /// <summary>
    /// Holds the wave routine until the wave has no enemies left; each frame the exit gates show
    /// how many remain. A cleared wave is marked so, and every gate then reads zero.
    /// </summary>
    public IEnumerator WaveClearRoutine(EnemyWave wave)
    {
        wave.isSpawned = true;
        while (wave.GetHasActiveEnemies())
        {
            _enemiesRemaining = wave.GetEnemiesRemaining();
            UpdateEnemyCounters(_enemiesRemaining);
            yield return null;
        }

        _enemiesRemaining = 0;
        wave.isCleared = true;
        UpdateEnemyCounters(0);
    }
}
