/*
 * The rest of EnemySpawner: spawning an enemy of a type from the manager's prefabs into a wave,
 * handing it its waypoints, and cancelling it when the wave is despawned.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class EnemySpawner
{
    public enum Appearance
    {
        ENEMY,
        CHARACTER,
    }

    public bool spawnComplete;
    public Enemy enemy;
    public Appearance enemyAppearance;
    public string humanName;
    public string humanBodyKey;
    public string uniqueBossWaveID;
    public int index;

    public T GetSpawnedEnemy<T>() where T : Component
    {
        return _enemyObj != null ? _enemyObj.GetComponentInChildren<T>() : null;
    }

    /// <summary>Removes the spawned enemy, letting it drop its card first if asked.</summary>
    public void DestroyRespawn(bool dropCards)
    {
        CancelSpawnRoutine();
        Enemy spawned = GetSpawnedEnemy();
        if (spawned != null)
        {
            if (dropCards)
            {
                spawned.DropCard();
            }
            Destroy(spawned.gameObject);
        }
    }

    public void DisableSpawnedOBJ()
    {
        CancelSpawnRoutine();
        if (_enemyObj != null)
        {
            _enemyObj.SetActive(false);
        }
    }
    public EnemyWave _wave;
    public EnemyWaypoint[] _waypoints;

    public void SpawnEnemy(EnemyWave wave, Dictionary<string, EnemyWaypointSet> waypointDict, float delay)
    {
        _wave = wave;
        _waypoints = GetWaypoints(waypointDict);
        SpawnDelay(delay);
    }

    /// <summary>Creates the enemy now and starts it after the delay (SpawnRoutine).</summary>
    public GameObject SpawnType(Enemy.Type type, float delay)
    {
        GameObject prefab = EnemyManagerScript != null ? EnemyManagerScript.GetEnemy(type) : null;
        if (prefab == null)
        {
            return null;
        }
        _enemyObj = Instantiate(prefab, GetPosition(), transform.rotation);
        _enemy = _enemyObj.GetComponentInChildren<Enemy>();
        InstantiateEnemy();
        if (_enemy != null)
        {
            _enemy.IsStatic = isStatic;
            _enemy.m_spawner = this;
            if (_wave == null)
            {
                // Spawned by the encounter itself: the wave is the one the spawner sits under.
                _wave = GetComponentInParent<EnemyWave>();
            }
            if (_wave != null)
            {
                _enemy.SetEnemyWave(_wave);
            }
            _enemy.Setup();
            if (_waypoints != null && _waypoints.Length > 0)
            {
                _enemy.SetCurrentWaypoint(_waypoints[Random.Range(0, _waypoints.Length)]);
            }
        }
        spawnComplete = true;
        StartCoroutine(SpawnRoutine(_enemyObj, delay));
        return _enemyObj;
    }

    public void OnDespawn()
    {
        CancelSpawnRoutine();
        if (_enemy != null && EnemyManagerScript != null)
        {
            EnemyManagerScript.DespawnEnemy(_enemy);
        }
    }
}
