// The enemies' part of each level scene, added when the level's scene loads: the EnemyManager with its
// Jock prefab, the stage (StageManager with one gate, in its gate nexus and as the zone's exit, its text
// on a TextMesh), the level's UI root (UIManager with its WorldProgressBar) and the EnemyEncounter with
// one wave of one EnemySpawner of a Jock, ahead of the player start.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Boot
{
    const string JockPrefabPath = "Enemies/Jock";

    static void BuildEnemies()
    {
        Resources.RegisterPrefab(JockPrefabPath, () =>
        {
            var go = new GameObject("Jock");
            var enemy = go.AddComponent<Enemy>();
            enemy._collider = go.AddComponent<BoxCollider>();
            enemy._colliderThing = go.AddComponent<EnemyColliders>();
            enemy._enemyType = Enemy.Type.Jock;
            enemy.countInEnemyTotal = true;
            return go;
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
        Vector3 ahead = (start != null ? start.transform.position : Vector3.zero) + new Vector3(0f, 0f, 20f);
        var prefab = Resources.Load<GameObject>(JockPrefabPath);
        // The parts sit under the level's root, so they go with the level's scene when it unloads.
        Transform level = (roots.FirstOrDefault(r => r.GetComponent<Scene>() != null) ?? roots[0]).transform;
        EngineLoop.Build(() =>
        {
            var ui = new GameObject("UIManager").AddComponent<UIManager>();
            ui.transform.SetParent(level, true);
            new GameObject("WorldProgressBar").AddComponent<ProgressBar>().transform.SetParent(ui.transform, false);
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
