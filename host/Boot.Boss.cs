// The boss level's scene (each level marked isBossFight: BossLevel), as its scene file holds it: the level with its
// player start, the player and HUD every level has (Boot.Player.cs, its PlayerUI with the BossUI), the level's UI root,
// the EnemyManager with the (unarmed) Jock and boss prefabs, and the EnemyEncounter with its boss spawner, a wave of one Jock for
// each crystal wave of the boss data and the waypoint set its attack waves name (ARENA_B), all on the player's line of
// fire. The boss prefab: the BossEncounter with the shipped BossData over its EnemyBoss, whose node network is the
// prefab's waypoint (where the spawner stands).
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Boot
{
    const string BossPrefabPath = "Enemies/Boss", CrystalJockPrefabPath = "Enemies/CrystalJock";

    static void BuildBoss(Game game)
    {
        Resources.RegisterPrefab(BossPrefabPath, BuildBossPrefab);
        // The crystal waves' Jock: unarmed, dropping no card on the line of fire to the boss.
        Resources.RegisterPrefab(CrystalJockPrefabPath, () => NewJock("Jock").gameObject);
        if (game == null || game._gameData == null) return;
        foreach (LevelData level in GameData.AllLevels().Where(l => l.isBossFight && l.levelScene != null))
            SceneManager.RegisterSceneBuilder(level.levelScene.SceneName, () => { BuildBossLevelScene(); BuildPlayerInLevel(); });
    }

    static void BuildBossLevelScene()
    {
        new GameObject("Level").AddComponent<Scene>();
        new GameObject("PlayerStart").transform.position = Vector3.zero;
        BuildLevelUI();
        var manager = new GameObject("EnemyManager").AddComponent<EnemyManager>();
        manager.jock = Resources.Load<GameObject>(CrystalJockPrefabPath);
        manager.bossBasic = Resources.Load<GameObject>(BossPrefabPath);

        var encounter = new GameObject("Encounter").AddComponent<EnemyEncounter>();
        new GameObject("Stage").AddComponent<StageManager>().encounter = encounter;
        encounter._boss = Child<EnemySpawner>(encounter.transform, "BossSpawner");
        encounter._boss.transform.position = new Vector3(0f, 1f, 8f);
        encounter._boss.validTypes = new[] { Enemy.Type.BossBasic };
        encounter._boss.uniqueBossWaveID = "CRYSTAL_2"; // the wave despawned when the boss dies
        foreach (string id in new[] { "CRYSTAL_1", "CRYSTAL_2" })
        {
            var wave = Child<EnemyWave>(encounter.transform, id);
            wave.waveID = id;
            var spawner = Child<EnemySpawner>(wave.transform, "Spawner");
            spawner.transform.position = new Vector3(0f, 1f, 5f);
            spawner.validTypes = new[] { Enemy.Type.Jock };
            spawner.enemy = manager.jock.GetComponent<Enemy>();
            wave._enemySpawner.Add(spawner);
            encounter.waves.Add(wave);
        }
        var arena = Child<EnemyWaypointSet>(encounter.transform, "Set ARENA_B");
        arena.waypointSetID = "ARENA_B";
        foreach (float z in new[] { 7f, 9f })
        {
            var waypoint = Child<EnemyWaypoint>(arena.transform, "Waypoint");
            waypoint.transform.position = new Vector3(0f, 1f, z);
            arena.waypoints.Add(waypoint);
        }
    }

    /// <summary>The boss prefab: the BossEncounter (the shipped BossData) over its EnemyBoss, which appears at the prefab's waypoint.</summary>
    public static GameObject BuildBossPrefab()
    {
        var fight = new GameObject("Boss").AddComponent<BossEncounter>();
        fight._bossData = Resources.Load<BossData>("Bosses/BossData");
        EnemyBoss boss = fight._boss = Child<EnemyBoss>(fight.transform, "EnemyBoss");
        boss.manager = fight;
        boss._enemyType = Enemy.Type.BossBasic;
        boss.enemyNameText = EnemyBoss.BossName;
        boss.awardOnBossDead = 3;
        boss._collider = boss.gameObject.AddComponent<BoxCollider>();
        boss._colliderThing = boss.gameObject.AddComponent<EnemyColliders>();
        boss.bossAnimator = boss.gameObject.AddComponent<EnemyBossAnimator>();
        // The vulnerable spell's cards lie on its platform either side of it.
        boss.platformCardSpawnerLocations = new[] { Child<Transform>(boss.transform, "CardSpotA"), Child<Transform>(boss.transform, "CardSpotB") };
        boss.platformCardSpawnerLocations[0].localPosition = new Vector3(-2f, 0f, 0f);
        boss.platformCardSpawnerLocations[1].localPosition = new Vector3(2f, 0f, 0f);
        var telefragHit = boss.telefragHitParticles.main;
        telefragHit.playOnAwake = false; // played by a telefrag only
        boss._nodeNetwork = new[] { Child<EnemyWaypoint>(fight.transform, "Waypoint") };
        return fight.gameObject;
    }
}
