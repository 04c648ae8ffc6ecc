/*
 * The rest of EnemyManager: the scene's manager (instance), the count of enemies killed, the waves
 * it watches, despawning an enemy, and the one-shot effects (death bursts) spawned by name.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class EnemyManager
{
    public static EnemyManager _instance;
    public static bool _isAltGame;
    public static readonly List<EnemyWave> _waveDependencies = new List<EnemyWave>();

    [System.Serializable]
    public class LevelSection
    {
        public EnemyWaypoint[,] EnemyWaypointGraph;
    }

    /// <summary>The level section in the camera's view, whose waypoint graph jumpers jump on.</summary>
    public LevelSection CurrentViewFrustumLevelSection = new LevelSection();
    public GameObject[] particleEffects;
    public int enemiesKilled;

    public static EnemyManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<EnemyManager>();
            }
            return _instance;
        }
    }

    /// <summary>True while the alternative game mode runs, in which enemies don't think.</summary>
    /// <summary>Every live enemy in the scene.</summary>
    public Enemy[] enemies
    {
        get { return FindObjectsOfType<Enemy>(); }
    }

    public static bool IsAltGame()
    {
        return _isAltGame;
    }

    public static void AddWaveDependency(EnemyWave wave)
    {
        if (!_waveDependencies.Contains(wave))
        {
            _waveDependencies.Add(wave);
        }
    }

    public void OnEnemyDie(Enemy enemy)
    {
        enemiesKilled++;
    }

    public void DespawnEnemy(Enemy enemy)
    {
        if (enemy != null)
        {
            Destroy(enemy.gameObject);
        }
    }

    /// <summary>Spawns the effect prefab of that name at the position, under the enemy if attached.</summary>
    public GameObject SpawnParticleEffect(string effectName, Vector3 position, bool attach, Enemy enemy)
    {
        foreach (var prefab in particleEffects)
        {
            if (prefab != null && prefab.name == effectName)
            {
                var effect = Instantiate(prefab, position, Quaternion.identity);
                if (attach && enemy != null)
                {
                    effect.transform.SetParent(enemy.transform, true);
                }
                return effect;
            }
        }
        return null;
    }
}
