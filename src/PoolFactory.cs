/*
 * Pools of copies of a template object: SpawnOrGetAvailable reuses an inactive copy of the template
 * or makes a new one, places it, switches it on (a ParticlePoolable is told it spawned) and hands back its component.
 */
using System.Collections.Generic;
using UnityEngine;

public static class PoolFactory
{
    public static readonly Dictionary<GameObject, List<GameObject>> _pools = new Dictionary<GameObject, List<GameObject>>();

    public static T SpawnOrGetAvailable<T>(GameObject template, Vector3 position, Quaternion rotation) where T : Component
    {
        if (!_pools.TryGetValue(template, out var pool))
        {
            pool = new List<GameObject>();
            _pools[template] = pool;
        }
        pool.RemoveAll(o => o == null);
        GameObject instance = pool.Find(o => !o.activeSelf);
        if (instance == null)
        {
            instance = Object.Instantiate(template, position, rotation);
            pool.Add(instance);
        }
        instance.transform.SetPositionAndRotation(position, rotation);
        instance.SetActive(true);
        // A pooled particle effect is told it spawned: it loops until given a lifetime (ParticlePoolable).
        ParticlePoolable poolable = instance.GetComponent<ParticlePoolable>();
        if (poolable != null) poolable.OnSpawn();
        return instance.GetComponent<T>();
    }
}
