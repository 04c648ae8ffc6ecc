// Job "enemies": an EnemyEncounter as a level's scene holds it runs its waves from its Start: each
// wave spawns, the exit gate counts its enemies down, a cleared wave brings the next, and the last
// one ends the encounter with the extraction item.
using UnityEngine;
using Xunit;

public class EnemyEncounterTests : EngineTest
{
    EnemyEncounter encounter;
    Gate gate;

    // The scene: the manager with its Jock prefab, the stage with one gate that is also the zone's
    // exit, and the encounter with the waves named, one spawner of one Jock each.
    void BuildEncounter(params string[] waveNames)
    {
        Resources.RegisterPrefab("Test/Jock", () =>
        {
            var go = new GameObject("Jock");
            var enemy = go.AddComponent<Enemy>();
            enemy._collider = go.AddComponent<BoxCollider>();
            enemy._colliderThing = go.AddComponent<EnemyColliders>();
            enemy.countInEnemyTotal = true;
            enemy.maxHealth = 2;
            return go;
        });
        var prefab = Resources.Load<GameObject>("Test/Jock");
        EngineLoop.Build(() =>
        {
            Boot.BuildLevelUI();
            new GameObject("EnemyManager").AddComponent<EnemyManager>().jock = prefab;
            gate = new GameObject("Gate").AddComponent<Gate>();
            var stage = new GameObject("Stage").AddComponent<StageManager>();
            stage.GateNexus.gates.Add(gate);
            stage.exitGates.Add(new StageManager.GateWithZoneExitIndex { gate = gate });
            encounter = new GameObject("Encounter").AddComponent<EnemyEncounter>();
            stage.encounter = encounter;
            foreach (var name in waveNames)
            {
                var wave = new GameObject(name).AddComponent<EnemyWave>();
                wave.transform.SetParent(encounter.transform);
                var spawner = new GameObject("Spawner").AddComponent<EnemySpawner>();
                spawner.transform.SetParent(wave.transform);
                spawner.validTypes = new[] { Enemy.Type.Jock };
                spawner.enemy = prefab.GetComponent<Enemy>();
                wave._enemySpawner.Add(spawner);
                encounter.waves.Add(wave);
            }
        });
    }

    static void KillAll(EnemyWave wave)
    {
        foreach (var enemy in Object.FindObjectsOfType<Enemy>())
            if (enemy._enemyWave == wave)
                enemy.ReceiveDamage(null, 5, 0f, enemy.transform.position, Vector3.forward);
    }

    [Fact]
    public void WavesRunInTurnTheGateCountsDownAndTheLastClearEndsTheEncounter()
    {
        BuildEncounter("Wave A", "Wave B");
        EngineLoop.Frames(150); // the first wave comes after EnemyEncounter.WAVE_SPAWN_DELAY
        EnemyWave first = encounter.waves[0], second = encounter.waves[1];
        Assert.True(first.IsWaveActive());
        Assert.Equal(1, gate.remainingEnemies);
        Assert.Equal("1\nENEMIES\nLEFT", gate.gateText);
        Assert.False(second.isSpawned);

        KillAll(first);
        EngineLoop.Frames(3);
        Assert.True(first.isCleared);
        Assert.Equal(0, gate.remainingEnemies);
        Assert.Equal("Wave cleared!\n<color=#aaaaaa>Incoming WAVE B encounter..", WaveClearedUI.instance.message);

        EngineLoop.Frames(60 * 6); // the banner's 3.5 s, then the next wave's delay
        Assert.True(second.IsWaveActive());
        Assert.Equal(1, gate.remainingEnemies);
        KillAll(second);
        EngineLoop.Frames(3);
        Assert.True(second.isCleared);
        Assert.StartsWith("All waves cleared!", WaveClearedUI.instance.message);
        var before = NetworkManagerCards.instance._extractionItem;
        EngineLoop.Frames(60 * 4);
        Assert.NotSame(before, NetworkManagerCards.instance._extractionItem);
        Assert.Equal(1 + 1, EnemyManager.instance.enemiesKilled);
    }

    // A wave's count follows its enemies one by one: only the last kill clears it.
    [Fact]
    public void AWaveIsClearedOnlyWhenItsLastEnemyDies()
    {
        BuildEncounter("Wave A");
        var extra = new GameObject("Spawner 2").AddComponent<EnemySpawner>();
        extra.transform.SetParent(encounter.waves[0].transform);
        extra.validTypes = new[] { Enemy.Type.Jock };
        encounter.waves[0]._enemySpawner.Add(extra);
        EngineLoop.Frames(150);
        Assert.Equal(2, gate.remainingEnemies);
        var enemies = Object.FindObjectsOfType<Enemy>();
        enemies[0].ReceiveDamage(null, 5, 0f, Vector3.zero, Vector3.forward);
        EngineLoop.Frames(2);
        Assert.Equal(1, gate.remainingEnemies);
        Assert.False(encounter.waves[0].isCleared);
        enemies[1].ReceiveDamage(null, 1, 0f, Vector3.zero, Vector3.forward);
        EngineLoop.Frames(2);
        Assert.False(encounter.waves[0].isCleared);
        enemies[1].ReceiveDamage(null, 1, 0f, Vector3.zero, Vector3.forward);
        EngineLoop.Frames(2);
        Assert.True(encounter.waves[0].isCleared);
    }
}
