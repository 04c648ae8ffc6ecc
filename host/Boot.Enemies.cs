// The enemies' part of each level scene, added when the level's scene loads: the EnemyManager with its
// armed Jock prefab (a gunner, whose shot the level's projector holds), the stage (StageManager with one
// gate, in its gate nexus and as the zone's exit, its text on a TextMesh), the level's UI root (UIManager
// with its WorldProgressBar) and the EnemyEncounter with one wave of one EnemySpawner of the gunner, ahead
// of the player start in a lane of its own.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Boot
{
    public const string GunnerPrefabPath = "Enemies/Gunner", ShotPrefabPath = "Enemies/Shot";

    /// <summary>The gunner's explosive shot, as the level's projector holds it: it flies at the player and blows
    /// where it left the gun, hurting the player by its falloff.</summary>
    public static void RegisterShotPrefab()
    {
        Resources.RegisterPrefab(ShotPrefabPath, () =>
        {
            var go = new GameObject("Shot");
            var shot = go.AddComponent<ProjectileBase>();
            shot._c = go.AddComponent<SphereCollider>();
            shot._r = go.AddComponent<Rigidbody>();
            shot._hitType = ProjectileBase.HitType.Explosion;
            shot._damageTarget = shot._initialDamageTarget = ProjectileBase.DamageTarget.Player;
            shot._velocity = new Vector3(0f, 0f, 20f);
            shot._lifetime = 2f;
            shot._collisionLayerMask = shot._explosionLayerMask = 1 << PlayerLayer;
            shot._explosionDamage = 30;
            shot._explosionRadius = 10f;
            shot._collisionRadiusWorld = 0.5f;
            return go;
        });
    }

    /// <summary>A Jock as its prefabs hold it: the Enemy with its collider, counted in the enemy total.</summary>
    static Enemy NewJock(string name)
    {
        var enemy = new GameObject(name).AddComponent<Enemy>();
        enemy._collider = enemy.gameObject.AddComponent<BoxCollider>();
        enemy._colliderThing = enemy.gameObject.AddComponent<EnemyColliders>();
        enemy._enemyType = Enemy.Type.Jock;
        enemy.countInEnemyTotal = true;
        return enemy;
    }

    /// <summary>The level's in-game UI root: UIManager with the WorldProgressBar that enemy spawners find under it on waking.</summary>
    public static UIManager BuildLevelUI()
    {
        var ui = new GameObject("UIManager").AddComponent<UIManager>();
        Child<ProgressBar>(ui.transform, "WorldProgressBar");
        return ui;
    }

    static void BuildEnemies()
    {
        RegisterShotPrefab();
        // The armed enemy (a Jock): a ProjectileWeapon held in its head, one shot a burst; its kill drops a pistol card.
        Resources.RegisterPrefab(GunnerPrefabPath, () =>
        {
            Enemy enemy = NewJock("Gunner");
            enemy.maxHealth = 5;
            enemy.alertDist = 12f;
            enemy.loseTargetDist = 30f;
            enemy.dropsCard = Resources.Load<PlayerCardData>("Cards/CARD_PISTOL");
            enemy.head = Child<Transform>(enemy.transform, "Head");
            var gun = Child<ProjectileWeapon>(enemy.head, "Gun");
            gun.transform.localPosition = new Vector3(0f, 0f, 1f);
            gun.weaponHolder = gun.gameObject;
            gun.reloadSpot = null;
            gun.targetRot = Quaternion.identity;
            gun.fireData.pattern = ProjectileFireData.Pattern.Burst;
            gun.fireData.spread = new[] { Vector2.zero };
            gun.fireData.fireFrequency = 1f;
            gun.fireData.timeToFireAll = 0.1f;
            enemy.weapons.Add(gun);
            return enemy.gameObject;
        });
        SceneManager.sceneLoaded -= AddLevelEnemyParts;
        SceneManager.sceneLoaded += AddLevelEnemyParts;
    }

    static void AddLevelEnemyParts(UnityEngine.SceneManagement.Scene scene, LoadSceneMode mode)
    {
        if (!GameData.AllLevels().Any(l => l != null && l.levelScene != null && l.levelScene.SceneName == scene.name)) return;
        GameObject[] roots = scene.GetRootGameObjects();
        if (roots.Length == 0 || roots.Any(r => r.GetComponentInChildren<EnemyEncounter>(true) != null)) return;
        GameObject start = roots.FirstOrDefault(r => r.name == "PlayerStart");
        Vector3 ahead = (start != null ? start.transform.position : Vector3.zero) + new Vector3(3f, 1f, 35f);
        var prefab = Resources.Load<GameObject>(GunnerPrefabPath);
        ProjectilePoolIndex.current.projectors = new[] { Resources.Load<GameObject>(ShotPrefabPath) };
        // The parts sit under the level's root, so they go with the level's scene when it unloads.
        Transform level = (roots.FirstOrDefault(r => r.GetComponent<Scene>() != null) ?? roots[0]).transform;
        EngineLoop.Build(() =>
        {
            BuildLevelUI().transform.SetParent(level, true);
            if (Object.FindObjectOfType<EnemyManager>() == null)
            {
                var manager = new GameObject("EnemyManager").AddComponent<EnemyManager>();
                manager.jock = prefab;
                manager.transform.SetParent(level, true);
            }
            var gate = new GameObject("Gate").AddComponent<Gate>();
            gate.transform.SetParent(level, true);
            gate.transform.position = ahead + new Vector3(0f, 0f, 10f);
            gate.gateTextMesh = Child<TextMesh>(gate.transform, "GateText");
            var stage = new GameObject("Stage").AddComponent<StageManager>();
            stage.transform.SetParent(level, true);
            stage.GateNexus.gates.Add(gate);
            stage.exitGates.Add(new StageManager.GateWithZoneExitIndex { gate = gate });
            var encounter = new GameObject("Encounter").AddComponent<EnemyEncounter>();
            encounter.transform.SetParent(level, true);
            stage.encounter = encounter;
            var wave = new GameObject("Wave 1").AddComponent<EnemyWave>();
            wave.transform.SetParent(encounter.transform);
            var spawner = new GameObject("Spawner").AddComponent<EnemySpawner>();
            spawner.transform.SetParent(wave.transform);
            spawner.transform.position = ahead;
            spawner.validTypes = new[] { Enemy.Type.Jock };
            spawner.enemy = prefab.GetComponent<Enemy>();
            wave._enemySpawner.Add(spawner);
            encounter.waves.Add(wave);
        });
    }
}
