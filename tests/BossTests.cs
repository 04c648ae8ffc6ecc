// Job "boss": the rules of the fight that the start test (BossStartTests) doesn't reach, on a boss level's
// encounter whose boss spawner spawns the boss prefab the start registers (BossEncounter over its EnemyBoss,
// the shipped boss data): where the boss appears, the vulnerable cards, the teleport to a wave's waypoints,
// the death blow, the boss events, a spell that times out, the BossUI's crystals and flash, the level's
// crystals, and the phase advance below half health once the stage's combat time runs.
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class BossTests : EngineTest
{
    BossEncounter fight;
    EnemyBoss boss;
    int waveStarts, vulnerables;

    // The scene: the manager with the Jock and boss prefabs, the stage with the level's encounter, whose boss
    // spawner spawns the boss (BossRoutine) and whose waves are the ones the data names; the boss events.
    void BuildFight()
    {
        Resources.RegisterPrefab("Test/Jock", () =>
        {
            var go = new GameObject("Jock");
            var enemy = go.AddComponent<Enemy>();
            enemy._collider = go.AddComponent<BoxCollider>();
            enemy._colliderThing = go.AddComponent<EnemyColliders>();
            enemy.maxHealth = 1;
            return go;
        });
        Resources.RegisterPrefab("Test/Boss", Boot.BuildBossPrefab);
        var jock = Resources.Load<GameObject>("Test/Jock");
        EngineLoop.Build(() =>
        {
            Boot.BuildLevelUI();
            var manager = new GameObject("EnemyManager").AddComponent<EnemyManager>();
            manager.jock = jock;
            manager.bossBasic = Resources.Load<GameObject>("Test/Boss");
            var encounter = new GameObject("Encounter").AddComponent<EnemyEncounter>();
            new GameObject("Stage").AddComponent<StageManager>().encounter = encounter;
            encounter._boss = new GameObject("BossSpawner").AddComponent<EnemySpawner>();
            encounter._boss.transform.position = new Vector3(0, 5, 10);
            encounter._boss.validTypes = new[] { Enemy.Type.BossBasic };
            encounter._boss.uniqueBossWaveID = "CRYSTAL_2";
            foreach (var id in new[] { "CRYSTAL_1", "CRYSTAL_2" })
            {
                var wave = new GameObject(id).AddComponent<EnemyWave>();
                wave.waveID = id;
                wave.transform.SetParent(encounter.transform);
                var spawner = new GameObject("Spawner").AddComponent<EnemySpawner>();
                spawner.transform.SetParent(wave.transform);
                spawner.validTypes = new[] { Enemy.Type.Jock };
                spawner.enemy = jock.GetComponent<Enemy>();
                wave._enemySpawner.Add(spawner);
                encounter.waves.Add(wave);
            }
            // The waypoint set the second attack wave moves the boss to.
            var arena = new GameObject("Set ARENA_B").AddComponent<EnemyWaypointSet>();
            arena.transform.SetParent(encounter.transform);
            arena.waypointSetID = "ARENA_B";
            foreach (float x in new[] { -20f, 20f })
                arena.waypoints.Add(Waypoint(new Vector3(x, 5, 30), arena.transform));
        });
        EngineLoop.Frame();
        fight = Object.FindObjectOfType<BossEncounter>();
        boss = fight._boss;
        fight._bossEvents = new[] { Event("WAVE_START", 1, () => waveStarts++), Event("VULNERABLE", 1, () => vulnerables++) };
    }

    static EnemyWaypoint Waypoint(Vector3 at, Transform set)
    {
        var waypoint = new GameObject("Waypoint").AddComponent<EnemyWaypoint>();
        waypoint.transform.SetParent(set);
        waypoint.transform.position = at;
        return waypoint;
    }

    static BossEvent Event(string id, int retriggers, UnityAction action)
    {
        var bossEvent = new GameObject(id).AddComponent<BossEvent>();
        bossEvent.EventID = id;
        bossEvent.retriggerCount = retriggers;
        bossEvent.EventsToTrigger = new[] { new UnityEvent() };
        bossEvent.EventsToTrigger[0].AddListener(action);
        return bossEvent;
    }

    void RunTo(BossEncounter.State state) => Assert.True(EngineLoop.RunUntil(() => fight._currentState == state, 60 * 10));

    void ClearCrystalWave()
    {
        ClearCrystalWaveEnemies();
        RunTo(BossEncounter.State.Vulnerable);
    }

    void ClearCrystalWaveEnemies()
    {
        RunTo(BossEncounter.State.Crystal);
        Assert.True(EngineLoop.RunUntil(() => fight._attackingEnemyWave != null, 60));
        Assert.True(boss.GetShield());
        Enemy guard = fight._attackingEnemyWave.enemies[0].GetSpawnedEnemy();
        guard.ReceiveDamage(null, 1, 0f, guard.transform.position, Vector3.forward);
    }

    // Hidden, then it appears at the waypoint of its node network (where its spawner stood), on its platform;
    // each spell lays the data's cards out, the second attack wave teleports it, and the death blow drops a card.
    [Fact]
    public void TheBossAppearsDropsCardsTeleportsAndTakesTheDeathBlow()
    {
        BuildFight();
        RunTo(BossEncounter.State.Hidden);
        EngineLoop.Frame();
        Assert.False(boss.gameObject.activeSelf);
        RunTo(BossEncounter.State.Introduction);
        Assert.True(boss.gameObject.activeSelf);
        Assert.Equal(new Vector3(0, 5, 10), boss.transform.position);
        Assert.True(boss.platformHolder.activeSelf && boss._crystalFieldSpring.TargetIsOn);
        RunTo(BossEncounter.State.Attacking);
        Assert.Equal(Enemy.State.Alerted, boss.currentState);

        ClearCrystalWave();
        Assert.False(boss.GetShield());
        Assert.Equal(new[] { "CARD_SHOTGUN", "CARD_HEALTH" }, boss._spawnedCards.ConvertAll(c => c._currentCard.cardID));
        Assert.Equal(new Vector3(0, 5, 10), boss.transform.position); // the first attack wave names no waypoints
        boss.ReceiveDamage(null, 45, 0f, boss.transform.position, Vector3.forward);
        RunTo(BossEncounter.State.Attacking);
        Assert.Equal(1, fight._bossDataContainer.currentWaveIndex);
        Assert.Equal(45, fight._bossDataContainer.currentDamage);
        // The second teleports the boss to a waypoint of its set (ARENA_B) before it attacks.
        Assert.Equal(BossEncounter.State.Teleport, fight._lastState);
        Assert.True(boss._bossCurrentWaypoint.selected);
        Assert.Equal(boss._bossCurrentWaypoint.transform.position, boss.transform.position);
        Assert.Equal(30, boss.transform.position.z);

        ClearCrystalWave();
        boss.ReceiveDamage(null, 30, 0f, boss.transform.position, Vector3.forward); // the second wave's spell ends at 30
        RunTo(BossEncounter.State.DeathBlow);
        Assert.True(boss.isInDeathBlowMode);
        Assert.Equal("CARD_PISTOL", boss.GetDroppedCard()._currentCard.cardID);
        Assert.Equal((2, 2), (waveStarts, vulnerables));
    }

    // A spell that runs out of time without enough damage brings the next attack wave, and a boss event
    // fires only as many times again as it may retrigger.
    [Fact]
    public void AnUnfinishedSpellTimesOut()
    {
        BuildFight();
        ClearCrystalWave();
        boss.ReceiveDamage(null, 10, 0f, boss.transform.position, Vector3.forward);
        RunTo(BossEncounter.State.Attacking);
        Assert.True(fight._stateTimers[BossEncounter.State.Vulnerable] >= 5f); // the spell ran its time out
        Assert.Equal(90, boss.currentHealth);
        Assert.Empty(boss._spawnedCards);
        Assert.False(fight._bossEvents[0].Trigger());
        Assert.Equal(2, waveStarts);
    }

    // The scene's BossUI shows one crystal per reward point of the boss (the prefab's 3), and its bar
    // flashes when the health changes; the bar stays put.
    [Fact]
    public void TheBossUIShowsCrystalsAndFlashes()
    {
        BossUI ui = null;
        EngineLoop.Build(() =>
        {
            ui = new GameObject("BossUI").AddComponent<BossUI>();
            ui.barHolder = new GameObject("BarHolder").transform;
            ui.crystalUITemplate = new GameObject("Crystal");
            ui.crystalDisplayHolder = new GameObject("Crystals").transform;
            ui.avatarRenderer = new GameObject("Avatar").AddComponent<MeshRenderer>();
            ui.barRenderer = new GameObject("Bar").AddComponent<MeshRenderer>();
            ui.nameText = new GameObject("Name").AddComponent<TMPro.TextMeshPro>();
        });
        BuildFight();
        RunTo(BossEncounter.State.Attacking);
        Assert.Equal(3, System.Array.FindAll(ui._crystalUIList, c => c.activeSelf).Length);
        Vector3 barAt = ui.barHolder.localPosition;

        boss.ReceiveDamage(null, 25, 0f, boss.transform.position, Vector3.forward);
        EngineLoop.Frames(2);
        Assert.True(ui._flashSpring.CurrentVelocity > 0f);
        EngineLoop.Frames(60);
        Assert.True(Vector3.Distance(barAt, ui.barHolder.localPosition) < 0.5f);
    }

    // A crystal of the crystal wave keeps the boss shielded until it is broken too; its beam runs
    // from the crystal to the boss, clear of both ends.
    [Fact]
    public void TheCrystalWaveNeedsItsCrystalsBroken()
    {
        BuildFight();
        BreakableCrystal crystal = null;
        EngineLoop.Build(() =>
        {
            new GameObject("ParticleManager").AddComponent<ParticleManager>();
            crystal = new GameObject("Crystal").AddComponent<BreakableCrystal>();
            crystal.transform.position = new Vector3(8, 5, 10); // beside the boss's waypoint
            crystal._collider = crystal.gameObject.AddComponent<BoxCollider>();
            crystal.beam = crystal.gameObject.AddComponent<LineRenderer>();
            crystal.maxHealth = Breakable.BREAKABLE_HEALTH;
            crystal.SetLineGoal(boss.transform);
        });
        fight._crystals.Add(crystal);
        ClearCrystalWaveEnemies();
        Assert.Equal(new Vector3(8, 5, 10) + Vector3.right * -BreakableCrystal.BEAM_START_GRADIUS, crystal.beam.GetPosition(0));
        Assert.Equal(boss.transform.position + Vector3.right * BreakableCrystal.BEAM_END_GRADIUS, crystal.beam.GetPosition(19));
        EngineLoop.Frames(60);
        Assert.Equal(BossEncounter.State.Crystal, fight._currentState);
        Assert.True(boss.GetShield());
        crystal.OnHit(crystal.transform.position, 40);
        RunTo(BossEncounter.State.Vulnerable);
        Assert.True(crystal == null);
    }

    // The encounter's BossStatusCheck waits for the stage's combat time; once it runs, the boss's first
    // drop below half health advances its phase, which turns it to its crystal wave at once.
    [Fact]
    public void BelowHalfHealthInCombatTimeThePhaseAdvances()
    {
        BuildFight();
        RunTo(BossEncounter.State.Attacking);
        boss.ReceiveDamage(null, 60, 0f, boss.transform.position, Vector3.forward);
        EngineLoop.Frames(2);
        Assert.Equal((0, BossEncounter.State.Attacking), (fight.currentPhase, fight._currentState));
        StageManager.instance.inCombatTime = true;
        EngineLoop.Frames(2);
        Assert.Equal((1, BossEncounter.State.Crystal), (fight.currentPhase, fight._currentState));
    }
}
