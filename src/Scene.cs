/*
 * The level in play: the prefabs it spawns from, the objects it spawned for the run (removed when
 * done, or parked in a pool for reuse), the damageable and enemy kinds it tracks, whether it is
 * playable, and the gate state it saves.
 */
using System.Collections.Generic;
using UnityEngine;

public class Scene : MonoBehaviour
{
    public static Scene _instance;
    public static Scene Instance { get { if (_instance == null) _instance = FindObjectOfType<Scene>(); return _instance; } }

    public GameObject crystalPrefab;
    public GameObject barrelPrefab;
    public GameObject breakablePlatformPrefab;
    public GameObject _environmentPortalPrefab;
    public GameObject _explosionSmallPrefab;
    public List<BaseDamageable.DamageableType> _damageableTypes = new List<BaseDamageable.DamageableType>();
    public List<Enemy.Type> _enemyTypes = new List<Enemy.Type>();
    public bool gateUnlocked;

    public static readonly List<GameObject> s_TemporaryObjects = new List<GameObject>();
    public static readonly Dictionary<GameObject, Queue<GameObject>> s_Pools = new Dictionary<GameObject, Queue<GameObject>>();
    public static readonly Dictionary<GameObject, GameObject> s_PoolOf = new Dictionary<GameObject, GameObject>();

    /// <summary>True while a level scene is live.</summary>
    public static bool IsPlayable => Instance != null;

    public void Awake() { _instance = this; }

    public static GameObject SpawnPrefab(GameObject prefab, Vector3 position) => SpawnPrefab(prefab, position, Quaternion.identity);

    public static GameObject SpawnPrefab(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        GameObject go = prefab != null ? Instantiate(prefab, position, rotation) : new GameObject("Spawned");
        if (prefab == null) go.transform.SetPositionAndRotation(position, rotation);
        s_TemporaryObjects.Add(go);
        return go;
    }

    /// <summary>A parked copy of prefab when the pool holds one, else a new one.</summary>
    public static T GetObjectPoolOrSpawn<T>(GameObject prefab) where T : Component
    {
        GameObject go = null;
        if (s_Pools.TryGetValue(prefab, out var pool))
            while (go == null && pool.Count > 0) go = pool.Dequeue();
        if (go == null) { go = Instantiate(prefab); s_PoolOf[go] = prefab; }
        go.SetActive(true);
        s_TemporaryObjects.Add(go);
        return go.GetComponent<T>();
    }

    /// <summary>Takes a spawned object out of the run: a pooled one is parked, any other destroyed (or only hidden when destroy is false).</summary>
    public static void RemoveTemporaryGameObject(GameObject go, bool destroy)
    {
        s_TemporaryObjects.Remove(go);
        if (s_PoolOf.TryGetValue(go, out var prefab))
        {
            go.SetActive(false);
            if (!s_Pools.TryGetValue(prefab, out var pool)) s_Pools[prefab] = pool = new Queue<GameObject>();
            pool.Enqueue(go);
        }
        else if (destroy) Destroy(go);
        else go.SetActive(false);
    }

    public static T SpawnEnemyWithType<T>(Vector3 position, string name, string encounterDataType) where T : Enemy
    {
        var go = new GameObject(name);
        go.transform.position = position;
        s_TemporaryObjects.Add(go);
        return go.AddComponent<T>();
    }

    public static bool IsPlayerParty(GameObject go) => go != null && Player.instance != null && go == Player.instance.gameObject;

    /// <summary>Records the gate state; true when it changed.</summary>
    public static bool _SetGateUnlocked(bool unlocked)
    {
        if (Instance == null || Instance.gateUnlocked == unlocked) return false;
        Instance.gateUnlocked = unlocked;
        return true;
    }

    public static void Save() => GameDataManager.SaveGame();

    // The player reached the level's end: the level's win runs (its results lead back to the level select).
    public void LoadLevelSelect()
    {
        System.Action win = Game.Instance != null ? Game.Instance.winAction : null;
        if (win == null) return;
        Game.Instance.winAction = null;
        win();
    }
}
