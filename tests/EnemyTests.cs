// Job "enemies": an EnemyEncounter as a level's scene holds it spawns its wave through EnemySpawner and EnemyManager;
// the player's hits lower the enemy's health and kill it, which counts for the wave.
using UnityEngine;
using Xunit;

public class EnemyTests : EngineTest
{
    EnemyEncounter encounter;
    EnemyWave wave;
    EnemyManager manager;

    // The scene: the manager with its Jock prefab, the encounter with one wave of one spawner.
    void BuildEncounter(int health)
    {
        Resources.RegisterPrefab("Test/Jock", () =>
        {
            var go = new GameObject("Jock");
            go.AddComponent<BoxCollider>();
            var enemy = go.AddComponent<Enemy>();
            enemy._collider = go.GetComponent<BoxCollider>();
            enemy._colliderThing = go.AddComponent<EnemyColliders>();
            enemy.countInEnemyTotal = true;
            enemy.maxHealth = health;
            enemy._enemyType = Enemy.Type.Jock;
            return go;
        });
        var prefab = Resources.Load<GameObject>("Test/Jock");
        EngineLoop.Build(() =>
        {
            Boot.BuildLevelUI();
            manager = new GameObject("EnemyManager").AddComponent<EnemyManager>();
            manager.jock = prefab;
            encounter = new GameObject("Encounter").AddComponent<EnemyEncounter>();
            wave = new GameObject("Wave A").AddComponent<EnemyWave>();
            wave.waveID = "A";
            wave.transform.SetParent(encounter.transform);
            var spawner = new GameObject("Spawner").AddComponent<EnemySpawner>();
            spawner.transform.SetParent(wave.transform);
            spawner.validTypes = new[] { Enemy.Type.Jock };
            spawner.enemy = prefab.GetComponent<Enemy>();
            wave._enemySpawner.Add(spawner);
            encounter.waves.Add(wave);
        });
        EngineLoop.Frames(2);
    }

    [Fact]
    public void TheEncounterSpawnsItsWaveAndThePlayersHitsKillTheEnemyForTheWave()
    {
        BuildEncounter(3);
        var player = new GameObject("Player");
        encounter.SpawnWave(0);
        EngineLoop.Frames(2);
        Enemy enemy = wave.enemies[0].GetSpawnedEnemy();
        Assert.NotNull(enemy);
        Assert.Equal(1, encounter._enemiesRemaining);
        Assert.True(wave.GetHasActiveEnemies());

        enemy.ReceiveDamage(player, 2, 0f, enemy.transform.position, Vector3.forward);
        Assert.Equal(1, enemy.currentHealth);
        Assert.True(enemy.GetIsAlive());
        enemy.ReceiveDamage(player, 2, 0f, enemy.transform.position, Vector3.forward);
        Assert.False(enemy.GetIsAlive());
        EngineLoop.Frames(2);
        Assert.True(enemy == null);
        Assert.Equal(1, manager.enemiesKilled);
        Assert.Equal(0, wave.GetEnemiesRemaining());
        Assert.False(wave.GetHasActiveEnemies());
    }

    // A hit that empties the health kills by itself (BaseDamageable.OnHit), as the card's hitscan hit does.
    [Fact]
    public void AHitThatEmptiesTheHealthKills()
    {
        BuildEncounter(2);
        encounter.SpawnWave(0);
        EngineLoop.Frames(2);
        Enemy enemy = wave.enemies[0].GetSpawnedEnemy();
        var card = ScriptableObject.CreateInstance<PlayerCardData>();
        card.hitScanDamage = 2;
        card.OnHitLogic(new RaycastHit(), card, new BaseDamageable[] { enemy });
        Assert.False(enemy.GetIsAlive());
        EngineLoop.Frames(2);
        Assert.True(enemy == null);
    }
}
