/*
 * Tracks one wave of enemies. SpawnWave starts the wave's enemy spawners, object spawners and
 * wave-only objects with a shared delay. RegisterEnemy counts each new enemy, and OnEnemyDead
 * lowers that count and feeds the level's kill tallies. enemyDict maps each registered enemy to a
 * flag that starts false and turns true at death. Start must run before any enemy is registered,
 * because it creates enemyDict.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class EnemyWave : MonoBehaviour
{
	public string waveID;
	public int enemiesRemaining;
	public Dictionary<Enemy, bool> enemyDict;
    public List<EnemySpawner> _enemySpawner;
    public List<ObjectSpawner> _objectSpawner;
	public List<CardPickupSpawner> _cardSpawner;
	public List<EnemyWaveSpecificObject> _waveSpecificObjects;

    public void Start()
    {
        enemyDict = new Dictionary<Enemy, bool>();
    }

    public List<EnemySpawner> GetSpawners()
    {
        return _enemySpawner;
    }

    public List<ObjectSpawner> GetObjectSpawners()
    {
        return _objectSpawner;
    }

	public List<CardPickupSpawner> GetCardSpawners()
	{
		return _cardSpawner;
	}

	public List<EnemyWaveSpecificObject> GetWaveSpecificObjects()
	{
		return _waveSpecificObjects;
	}

    public bool GetHasCrystalSpawner()
    {
        return _enemySpawner != null && _enemySpawner.Count > 0;
    }

    public void SpawnWave(Dictionary<string, EnemyWaypointSet> waypointDict, float delay)
    {
        // Each enemy spawner is handed this wave along with the waypoint sets and the delay. Card
        // spawners are not started here; they are only returned by GetCardSpawners.
        if (_enemySpawner != null) for (int i = 0; i < _enemySpawner.Count; i++) _enemySpawner[i].SpawnEnemy(this, waypointDict, delay);
        if (_objectSpawner != null) for (int i = 0; i < _objectSpawner.Count; i++) _objectSpawner[i].Spawn(delay);

        if (_waveSpecificObjects != null) for (int i = 0; i < _waveSpecificObjects.Count; i++) _waveSpecificObjects[i].Spawn(delay);
    }

    public void RegisterEnemy(Enemy e)
    {
        // Dictionary.Add throws when the same enemy is registered twice, before the count or the
        // level's spawned total changes.
        enemyDict.Add(e, false);
        enemiesRemaining++;

		GetCurrentLevelState().IncrementSpawnedEnemyCount();
    }

    public void OnEnemyDead(Enemy e)
    {
        if (enemyDict.ContainsKey(e))
        {
            // The stored flag picks the kill counter: true counts as countered and false as
            // uncountered. The flag is then set to true, so ContainsEnemy no longer reports this
            // enemy. Enemies that were never registered are ignored.
            var wasCountered = enemyDict[e];
            if (wasCountered) { this.GetCurrentLevelState()?.IncrementWaveEnemyKillCountByCountered(); }
            else { this.GetCurrentLevelState()?.IncrementWaveEnemyKillCountByUncountered(); }
            enemyDict[e] = true;
            enemiesRemaining--;
        }
    }

    public bool GetHasActiveEnemies()
    {
        return enemiesRemaining > 0;
    }

    public int GetEnemiesRemaining()
    {
        return enemiesRemaining;
    }

    public bool ContainsEnemy(Enemy e)
	{
        var containsKey = enemyDict.ContainsKey(e);
        return containsKey && !enemyDict[e];
    }

    public void OnValidate()
    {
        // Only these two lists are nulled when empty, which GetHasCrystalSpawner and the null
        // checks treat as no entries. The object and card spawner lists keep their empty
        // instances.
        if (_enemySpawner != null && _enemySpawner.Count == 0) { _enemySpawner = null; }
        if (_waveSpecificObjects != null && _waveSpecificObjects.Count == 0) { _waveSpecificObjects = null; }
    }

    public void DespawnWave()
    {
        if ( GetCurrentLevelState() == null ) return;

        if (_waveSpecificObjects != null)
        foreach (var w in _waveSpecificObjects)
        {
            // Objects without despawnAtEndOfWave stay in place; flagged ones despawn at once with
            // zero delay.
            if (w.despawnAtEndOfWave == true)
            {
                w.Despawn(0f);
            }
        }

        // if for whatever reason we're still spawning enemies when the wave is despawned...oops
        if (_enemySpawner != null) foreach (var ws in _enemySpawner) ws.OnDespawn();
    }
}
