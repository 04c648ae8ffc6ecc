/*
 * Single shared registry that files damageables and enemies into per-type lists. Reset must run
 * first: it replaces both dictionaries with one empty list per type listed on Scene._instance, so
 * registrations made before it are dropped. A type missing from those lists has no key, and the
 * indexers below then throw KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;

public sealed class ObjectManager {
    public static readonly ObjectManager _instance = new ObjectManager();
    public Dictionary<BaseDamageable.DamageableType, List<BaseDamageable>> damageableObjects;
    public Dictionary<Enemy.Type, List<Enemy>> enemyObjects;

    public static ObjectManager Instance { [MethodImpl(MethodImplOptions.NoInlining)] get { return _instance; } }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Reset() {
        damageableObjects = new Dictionary<BaseDamageable.DamageableType, List<BaseDamageable>>();
        enemyObjects = new Dictionary<Enemy.Type, List<Enemy>>();

        foreach (BaseDamageable.DamageableType damageableType in Scene._instance._damageableTypes) {
            damageableObjects[damageableType] = new List<BaseDamageable>();
        }
        foreach (Enemy.Type enemyType in Scene._instance._enemyTypes) enemyObjects[enemyType] = new List<Enemy>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RegisterDamageable(BaseDamageable newDamageable) {
        // Nothing checks for duplicates, so registering the same object twice lists it twice.
        damageableObjects[newDamageable.damageableType].Add(newDamageable);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RegisterEnemy(Enemy newEnemy) {
        enemyObjects[newEnemy._enemyType].Add(newEnemy);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<BaseDamageable> GetDamageablesOfType(BaseDamageable.DamageableType[] newTypes) {
        List<BaseDamageable> returnList = new List<BaseDamageable>(8);
        foreach (BaseDamageable.DamageableType type in newTypes) {
            // Each type's list is copied before destroyed entries are dropped, so the registry
            // keeps its stale entries and callers can edit the result freely.
            List<BaseDamageable> list = new List<BaseDamageable>(Instance.damageableObjects[type]);
            for (int index = 0; index < list.Count; index++) {
                BaseDamageable damageable = list[index];
                // The Unity bool conversion is false for destroyed objects; decrementing index
                // after RemoveAt makes the loop re-check the element that shifted into that
                // position.
                if (!damageable) list.RemoveAt(index--);
            }
            returnList.AddRange(list);
        }
        return returnList;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<BaseDamageable> GetDamageblesOfType(BaseDamageable.DamageableType newType) {
        List<BaseDamageable> newList = new List<BaseDamageable>(Instance.damageableObjects[newType]);

        for (int index = 0; index < newList.Count; index++) {
            BaseDamageable damageable = newList[index];
            if (!damageable) newList.RemoveAt(index--);
        }
        return newList;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<Enemy> GetEnemiesOfType(Enemy.Type newType) {
        // Unlike the damageable getters, this returns the registry's own list, unfiltered, so
        // changes made by the caller alter the registry.
        return Instance.enemyObjects[newType];
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<Enemy> GetAllEnemies(bool onlyAlive) {
        List<Enemy> enemyList = new List<Enemy>(16);
        foreach (List<Enemy> list in enemyObjects.Values) {
            for (int index = 0; index < list.Count; index++) {
                Enemy enemy = list[index];
                if (onlyAlive) {
                    // With onlyAlive false, every registered enemy is returned, destroyed ones
                    // included.
                    if (!enemy.GetIsAlive()) continue;
                }

                enemyList.Add(enemy);
            }
        }

        return enemyList;
    }
}
