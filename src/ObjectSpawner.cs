/*
 * Places one level object of a chosen kind at this transform, either on Start, on demand or after
 * a delay, and remembers what it made. The static SpawnObject does the per-kind work, so other
 * code can spawn without a spawner. The instance path passes its own settings such as barrel type,
 * portal data and a Dark Insight radius override. _hasSpawnedObject blocks repeat spawns, and
 * GetFollowSpring and GetSpawnedDamageable look up components on the spawned object lazily.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;
using static UnityEngine.ParticleSystem;

public class ObjectSpawner : MonoBehaviour {
    public enum Type {
        Goal,
        ExplosiveBarrel,
        BreakablePlatform,
        EnvironmentPortal,
        DarkInsight
    }
    public Transform followTransformOnSpawn = null;
    public float springDampeningMult = 1f;
    public Type _objectType = Type.Goal;
    public BreakableBarrel.BarrelType barrelType = BreakableBarrel.BarrelType.Standard;
    public bool spawnOnStart = false;
    public float bookOfLifeEndingRadiusOverride = 50f;
    public GameObject _spawnedObject;
    public BaseDamageable _spawnedDamageable;
    public EnvironmentPortal.EnvironmentPortalData _environmentPortalData;
    public bool _hasSpawnedObject = false;
    public const float GROUND_OFFSET_CRYSTAL = 3f;
    public const string sidequestCardFullID = "LORE_COLLECTIBLE_BIG";
    public const string sidequestCardMemory = "MEMORY";
    public const string sidequestCardEmptyID = "LORE_COLLECTIBLE_EMPTY";


    [MethodImpl(MethodImplOptions.NoInlining)]
    public GameObject GetSpawnedObject() {
        return _spawnedObject;
    }
    public bool HasSpawnedObject { [MethodImpl(MethodImplOptions.NoInlining)] get { return _hasSpawnedObject; } }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool GetIsEnvironmentPortal() {
        return _objectType == Type.EnvironmentPortal;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool GetIsLevelGoal() {
        return _objectType == Type.Goal;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool GetIsBarrel() {
        return _objectType == Type.ExplosiveBarrel;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool GetIGetIsDarkInsight() {
        return _objectType == Type.DarkInsight;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start() {
        if (spawnOnStart) Spawn();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Spawn() {
        // The flag is set even when SpawnObject returns null, so a failed spawn is not retried.
        if (_hasSpawnedObject) return;

        _spawnedObject = SpawnObject(_objectType, transform.position, transform.rotation, _environmentPortalData, null, barrelType, this);
        _hasSpawnedObject = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public FollowSpring GetFollowSpring() {
      if (m_spring == null) {
        if (_spawnedObject == null) return null;

        // m_spring stays null while nothing is spawned or the object has no BreakableCrystal, so
        // the lookup repeats on each call until it finds one.
        m_spring = _spawnedObject.GetComponent<BreakableCrystal>()?.spring;
      }
      return m_spring;
    }
    public FollowSpring m_spring = null;


    [MethodImpl(MethodImplOptions.NoInlining)]
    public static GameObject SpawnObject(Type objType, Vector3 position, Quaternion rotation,
        EnvironmentPortal.EnvironmentPortalData portalData = null, PlayerCardData associatedCard = null,
        BreakableBarrel.BarrelType barrelType = BreakableBarrel.BarrelType.Standard, ObjectSpawner objectSpawner = null) {
        GameObject spawnedObject = null;
        // Only the barrel case uses the rotation argument; the goal crystal gets this fixed
        // 180-degree turn about y, and the other kinds keep whatever Scene.SpawnPrefab gives them.
        Quaternion spawnRotation = Quaternion.Euler(0f, 180f, 0f);
        switch (objType) {
            case ObjectSpawner.Type.Goal: {
                    spawnedObject = Scene.SpawnPrefab(Scene._instance.crystalPrefab, position);
                    spawnedObject.transform.rotation = spawnRotation;
                    Vector3 newPosition = spawnedObject.transform.localPosition;
                    // The crystal is raised by GROUND_OFFSET_CRYSTAL along the axis index
                    // PlatformController.AXIS_UP, so a spawn point with that component at 0 puts
                    // it at 3.
                    newPosition[PlatformController.AXIS_UP] += GROUND_OFFSET_CRYSTAL;
                    spawnedObject.transform.localPosition = newPosition;
                    break;
                }
            case ObjectSpawner.Type.ExplosiveBarrel: {
                    spawnedObject = Scene.SpawnPrefab(Scene._instance.barrelPrefab, position, rotation);
                    BreakableBarrel barrel = spawnedObject.GetComponent<BreakableBarrel>();
                    // The barrel type is assigned before OnSpawn so that OnSpawn sees the
                    // requested type.
                    barrel.barrelType = barrelType;
                    barrel.OnSpawn();
                    break;
                }
            case ObjectSpawner.Type.BreakablePlatform: {
                    spawnedObject = Scene.SpawnPrefab(Scene._instance.breakablePlatformPrefab, position);
                    break;
                }
            case ObjectSpawner.Type.EnvironmentPortal: {
                    spawnedObject = Scene.SpawnPrefab(Scene._instance._environmentPortalPrefab, position);
                    // Without portal data, SetData is not called and the portal keeps the prefab's
                    // values.
                    if (portalData != null) spawnedObject.GetComponent<EnvironmentPortal>().SetData(portalData);
                    break;
                }
            case ObjectSpawner.Type.DarkInsight: {
                EnemyDarkInsight crownEnemy = Scene.SpawnEnemyWithType<EnemyDarkInsight>(position, "Dark Insight", UISettings.GetEnemyEncounterDataType("DarkInsight"));
                // The override applies only when a spawner is given and only when it is above
                // zero; with the field's default of 50, spawner-made Dark Insight enemies get 50
                // unless the field is set to zero or less.
                if (objectSpawner && objectSpawner.bookOfLifeEndingRadiusOverride > 0f) {
                    crownEnemy.bookOfLifeEndingRadius = objectSpawner.bookOfLifeEndingRadiusOverride;
                }
                spawnedObject = crownEnemy != null ? crownEnemy.gameObject : null;
                break;
                }
        }
        return spawnedObject;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Spawn(float delay) {
        if (_hasSpawnedObject) return;
        // The guard is checked when the delay starts; if something spawns first, the later Spawn
        // call returns without effect.
        StartCoroutine(SpawnDelay(delay));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator SpawnDelay(float delay) {
        yield return new WaitForSeconds(delay);
        Spawn();
    }


    public bool _attemptedToGetSpawnedDamageable = false;
    [MethodImpl(MethodImplOptions.NoInlining)]
    public BaseDamageable GetSpawnedDamageable() {
        // The lookup is tried once after a spawn; if the object has no BaseDamageable, null is
        // kept and later calls do not retry.
        if (_hasSpawnedObject && !_attemptedToGetSpawnedDamageable) {
            _attemptedToGetSpawnedDamageable = true;
            GameObject spawnedObject = GetSpawnedObject();
            if (spawnedObject != null) _spawnedDamageable = spawnedObject.GetComponent<BaseDamageable>();
        }

        return _spawnedDamageable;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDrawGizmos() {
        // Environment portals and Dark Insight fall to the default case and draw white.
        Gizmos.color = _objectType switch {
            ObjectSpawner.Type.Goal => Color.gold,
            ObjectSpawner.Type.ExplosiveBarrel => Color.red,
            ObjectSpawner.Type.BreakablePlatform => Color.lightBlue,
            _ => Color.white,
        };
        Gizmos.DrawSphere(transform.position, 0.1f);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnValidate() {
        switch (_objectType) {
            case ObjectSpawner.Type.Goal: {
                    break;
                }
        }
    }
}
