// Job "enemies": a gunner spawned by the encounter idles until it sees the player within its alert
// distance, turns to it, attacks with its ProjectileWeapon, and the explosive projectile that
// reaches the player hurts it by the explosion's falloff.
using UnityEngine;
using Xunit;

public class EnemyAttackTests : EngineTest
{
    const int PlayerLayer = GameLayers.Player;
    Player player;
    EnemyEncounter encounter;
    bool stunnable, circular, summoner, airstrike, guardian;

    // The level as its scene holds it: the update manager, the player (tracked by the enemies' knit space, on its own
    // layer), the level's projector with the explosive shot (the start's, host/Boot.Enemies.cs), the manager with the gunner prefab
    // (a ProjectileWeapon held in its head, one shot a burst) and an encounter of one gunner.
    void BuildLevel(Vector3 playerAt, float alertDist, System.Action scene = null)
    {
        Boot.RegisterShotPrefab();
        Resources.RegisterPrefab("Test/Gunner", () =>
        {
            var go = new GameObject("Gunner");
            var enemy = guardian ? go.AddComponent<EnemyGuardian>() : go.AddComponent<Enemy>();
            enemy._collider = go.AddComponent<BoxCollider>();
            enemy._colliderThing = go.AddComponent<EnemyColliders>();
            enemy.maxHealth = 5;
            enemy.alertDist = alertDist;
            enemy.canBeStunned = stunnable;
            enemy.dropsCard = Resources.Load<PlayerCardData>("Cards/CARD_PISTOL");
            enemy.loseTargetDist = 30;
            enemy.head = new GameObject("Head").transform;
            enemy.head.SetParent(go.transform, false);
            if (airstrike)
            {
                // An AirstrikeWeapon: after a second, a bomb under the player and two around.
                var radio = new GameObject("Radio").AddComponent<AirstrikeWeapon>();
                radio.transform.SetParent(enemy.head, false);
                radio.numNonPlayerAirstrikes = 2;
                radio.airstrikeDelay = 1f;
                radio.playerStrikeLayerMask = 1 << GameLayers.Ground;
                radio.prefab = Resources.Load<GameObject>("Test/Bomb");
                enemy.weapons.Add(radio);
                return go;
            }
            if (summoner)
            {
                // A DemonSpawnerWeapon whose template spawner stands 2 ahead: demons of the
                // DemonBall type, one a second, at most two alive.
                var staff = new GameObject("Staff").AddComponent<DemonSpawnerWeapon>();
                staff.transform.SetParent(enemy.head, false);
                staff.enemySpawner = new GameObject("DemonSpawner").AddComponent<EnemySpawner>();
                staff.enemySpawner.transform.SetParent(go.transform, false);
                staff.enemySpawner.transform.localPosition = new Vector3(0, 0, 2);
                staff.enemyType = Enemy.Type.DemonBall;
                staff.enemySpawnDelay = 1f;
                staff.maxEnemiesAtOnce = 2;
                staff.weaponHolder = staff.gameObject;
                staff.reloadSpot = null;
                staff.targetRot = Quaternion.identity;
                enemy.weapons.Add(staff);
                return go;
            }
            var gun = new GameObject("Gun").AddComponent<ProjectileWeapon>();
            gun.transform.SetParent(enemy.head, false);
            gun.transform.localPosition = new Vector3(0, 0, 1);
            gun.weaponHolder = gun.gameObject;
            gun.reloadSpot = null;
            gun.targetRot = Quaternion.identity;
            gun.fireData.pattern = circular ? ProjectileFireData.Pattern.Circular : ProjectileFireData.Pattern.Burst;
            gun.fireData.projectilesPerBurst = 4;
            gun.fireData.circleOffsetX = 30f;
            gun.fireData.spread = new[] { Vector2.zero };
            gun.fireData.fireFrequency = 1f;
            gun.fireData.timeToFireAll = 0.1f;
            enemy.weapons.Add(gun);
            return go;
        });
        Resources.RegisterPrefab("Test/Demon", () =>
        {
            var go = new GameObject("Demon");
            var demon = go.AddComponent<Enemy>();
            demon._collider = go.AddComponent<BoxCollider>();
            demon._colliderThing = go.AddComponent<EnemyColliders>();
            demon._enemyType = Enemy.Type.DemonBall;
            demon.maxHealth = 1;
            return go;
        });
        Resources.RegisterPrefab("Test/Bomb", () =>
        {
            var go = new GameObject("Bomb");
            var bomb = go.AddComponent<AirstrikeBomb>();
            bomb._c = go.AddComponent<SphereCollider>();
            bomb._r = go.AddComponent<Rigidbody>();
            bomb._hitType = ProjectileBase.HitType.Explosion;
            bomb._damageTarget = bomb._initialDamageTarget = ProjectileBase.DamageTarget.Player;
            bomb._explosionLayerMask = 1 << PlayerLayer;
            bomb._explosionDamage = 30;
            bomb._explosionRadius = 3;
            return go;
        });
        ProjectilePoolIndex.current.projectors = new[] { Resources.Load<GameObject>(Boot.ShotPrefabPath) };
        var gunner = Resources.Load<GameObject>("Test/Gunner");
        EngineLoop.Build(() =>
        {
            new GameObject("UpdateManager").AddComponent<UpdateManager>();
            var body = new GameObject("Player");
            body.tag = "Player";
            body.layer = PlayerLayer;
            body.transform.position = playerAt;
            body.AddComponent<CapsuleCollider>();
            player = body.AddComponent<Player>();
            body.AddComponent<KnitSpaceTrackedObject>();
            new GameObject("PlayerInput").AddComponent<PlayerInput>().player = body.AddComponent<PlayerCharacter>();

            Boot.BuildLevelUI();
            var manager = new GameObject("EnemyManager").AddComponent<EnemyManager>();
            manager.jock = gunner;
            manager.demonBall = Resources.Load<GameObject>("Test/Demon");
            encounter = new GameObject("Encounter").AddComponent<EnemyEncounter>();
            var wave = new GameObject("Wave A").AddComponent<EnemyWave>();
            wave.transform.SetParent(encounter.transform);
            var spawner = new GameObject("Spawner").AddComponent<EnemySpawner>();
            spawner.transform.SetParent(wave.transform);
            spawner.validTypes = new[] { Enemy.Type.Jock };
            wave._enemySpawner.Add(spawner);
            encounter.waves.Add(wave);
            new GameObject("Stage").AddComponent<StageManager>();
            scene?.Invoke();
        });
        EngineLoop.Frames(140); // the wave spawns after 2.25 s
    }

    static Enemy Gunner() => System.Array.Find(Object.FindObjectsOfType<Enemy>(), e => e._enemyType != Enemy.Type.DemonBall);

    [Fact]
    public void TheGunnerSeesThePlayerAttacksAndItsShotHurtsThePlayer()
    {
        BuildLevel(new Vector3(6, 0, 8), 12f);
        Enemy gunner = Gunner();
        Assert.Equal(Enemy.State.Alerted, gunner.currentState);
        Assert.Equal(player.transform, gunner.attackTarget);
        Assert.Equal(100f, player.health);

        EngineLoop.Frames(91); // the alerted delay (1.5 s): the head has turned to the player, the gun fires
        var shot = System.Array.Find(Object.FindObjectsOfType<ProjectileBase>(), s => Vector3.Angle(s.Velocity, player.transform.position - s._initialPosition) < 1f);
        Assert.NotNull(shot);
        // The blast comes from where the shot left the gun, 9 units from the player: 30 * (1 - 9/10).
        Assert.Equal(9f, Vector3.Distance(shot._initialPosition, player.transform.position), 2);
        EngineLoop.Frames(30); // and the shot fired while idle, its 2 s over, blows where it left the gun (9.2 away: 2)
        Assert.Equal(100f - 3 - 2, player.health);
        Assert.True(shot._freezeMovement);
    }

    // A player beyond the alert distance leaves the gunner idle: its weapon resumes its action once
    // (ResumeAction) and fires along its facing once a fire period (1 s), not every frame.
    [Fact]
    public void AnIdleGunnerFiresAlongItsFacingOnceAFirePeriod()
    {
        BuildLevel(new Vector3(20, 0, 0), 12f);
        var shots = new System.Collections.Generic.HashSet<ProjectileBase>();
        for (int i = 0; i < 180; i++, EngineLoop.Frame())
            shots.UnionWith(Object.FindObjectsOfType<ProjectileBase>());
        Assert.Equal(Enemy.State.Idle, Gunner().currentState);
        Assert.Equal(2, shots.Count); // the burst's own timer brings it round every other period
        Assert.All(shots, s => Assert.Equal(0f, Vector3.Angle(s.Velocity, Vector3.forward), 1));
        Assert.Equal(100f, player.health);
    }

    // A Guardian's state setters leave its weapon alone: the fire its idle resumed goes on through the
    // alert, following the head as it turns to the player, whom its shots then hurt.
    [Fact]
    public void AGuardiansFireGoesOnAndTurnsToThePlayer()
    {
        guardian = true;
        BuildLevel(new Vector3(6, 0, 8), 12f);
        Assert.Equal(Enemy.State.Alerted, Gunner().currentState);
        for (int i = 0; i < 240; i++, EngineLoop.Frame())
            Assert.True(Gunner()._currentWeapon.IsAttacking);
        Assert.True(player.health < 100f);
    }

    // A hit stuns a stunnable enemy for its stun delay; it then idles and, seeing the player, alerts
    // again. The hit that kills drops its card where it stood.
    [Fact]
    public void AHitStunsAStunnableEnemyAndTheKillDropsItsCard()
    {
        stunnable = true;
        BuildLevel(new Vector3(6, 0, 8), 12f);
        Enemy gunner = Gunner();
        gunner.ReceiveDamage(null, 1, 0f, gunner.transform.position, Vector3.forward);
        Assert.Equal(Enemy.State.Stunned, gunner.currentState);
        EngineLoop.Frames(20);
        Assert.Equal(Enemy.State.Stunned, gunner.currentState);
        EngineLoop.Frames(20); // the 0.5 s stun is over
        Assert.Equal(Enemy.State.Alerted, gunner.currentState);

        gunner.ReceiveDamage(null, 4, 0f, gunner.transform.position, Vector3.forward);
        Assert.Equal("CARD_PISTOL", gunner.GetDroppedCard()._currentCard.cardID);
        Assert.Equal(gunner._collider.bounds.center, gunner.GetDroppedCard().transform.position);
    }

    // A Circular weapon fires a ring: its shots turned evenly around the aim, each tilted from it
    // by the ring's offset (30 degrees).
    [Fact]
    public void ACircularWeaponFiresARingAroundItsAim()
    {
        circular = true;
        BuildLevel(new Vector3(0, 0, 9), 12f);
        Assert.True(EngineLoop.RunUntil(() => Object.FindObjectOfType<ProjectileBase>() != null, 120));
        var shots = Object.FindObjectsOfType<ProjectileBase>();
        Assert.Equal(4, shots.Length);
        Vector3 sum = Vector3.zero;
        foreach (var shot in shots)
        {
            Assert.Equal(30f, Vector3.Angle(shot.Velocity, Vector3.forward), 1);
            sum += shot.Velocity.normalized;
        }
        Assert.True(new Vector2(sum.x, sum.y).magnitude < 0.01f);
    }

    static Enemy[] Demons() => System.Array.FindAll(Object.FindObjectsOfType<Enemy>(), e => e._enemyType == Enemy.Type.DemonBall);

    // A summoner's DemonSpawnerWeapon spawns demons while it attacks, one each spawn delay, never
    // more than its most at once alive: a killed demon makes room for the next.
    [Fact]
    public void ASummonerSpawnsDemonsUpToItsMostAtOnce()
    {
        summoner = true;
        BuildLevel(new Vector3(6, 0, 8), 12f);
        Assert.True(EngineLoop.RunUntil(() => Demons().Length == 1, 120));
        Assert.Equal(new Vector3(0, 0, 2), Demons()[0].transform.position);
        Assert.True(EngineLoop.RunUntil(() => Demons().Length == 2, 120));
        EngineLoop.Frames(120);
        Assert.Equal(2, Demons().Length);
        Demons()[0].ReceiveDamage(null, 1, 0f, Vector3.zero, Vector3.forward);
        EngineLoop.Frames(61);
        Assert.Equal(2, Demons().Length);
        Assert.Equal(2, Gunner().weapons[0].GetComponent<DemonSpawnerWeapon>()._currentWaveSpawnIndex); // since the attack began (one came while idle)
    }

    static AirstrikeSubzone Subzone(Vector3 center, Vector3 size, params Vector3[] marks)
    {
        var box = new GameObject("Subzone").AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.transform.position = center;
        box.size = size;
        var subzone = box.gameObject.AddComponent<AirstrikeSubzone>();
        subzone.airstrikePositions = System.Array.ConvertAll(marks, m =>
        {
            var mark = new GameObject("Mark").AddComponent<AirstrikePosition>();
            mark.transform.position = m;
            return mark;
        });
        return subzone;
    }

    // An AirstrikeWeapon marks its strikes when it attacks and a second later they land: on the
    // ground under the player (whose blast, 1 below, takes 30 × (1 − 1/3) = 20) and at marks of the
    // airstrike zone's other subzone, away from the player.
    [Fact]
    public void AnAirstrikeLandsUnderThePlayerAndAroundIt()
    {
        airstrike = true;
        BuildLevel(new Vector3(6, 0, 8), 12f, () =>
        {
            var ground = new GameObject("Ground").AddComponent<BoxCollider>();
            ground.gameObject.layer = GameLayers.Ground;
            ground.transform.position = new Vector3(0, -1.5f, 0);
            ground.size = new Vector3(100, 1, 100);
            player.gameObject.AddComponent<Rigidbody>();
            var zone = new GameObject("Zone").AddComponent<AirstrikeZone>();
            zone.subzones = new[]
            {
                Subzone(new Vector3(6, 0, 8), Vector3.one * 4),
                Subzone(new Vector3(-10, 0, 3), new Vector3(4, 4, 10), new Vector3(-10, -1, 0), new Vector3(-10, -1, 5)),
            };
            new GameObject("AirstrikeManager").AddComponent<AirstrikeManager>().zones = new[] { zone };
        });
        Assert.True(EngineLoop.RunUntil(() => Object.FindObjectOfType<AirstrikeBomb>() != null, 240));
        var bombs = Object.FindObjectsOfType<AirstrikeBomb>();
        Assert.Equal(3, bombs.Length);
        Assert.Single(bombs, b => b._initialPosition == new Vector3(6, -1, 8));
        Assert.Equal(2, System.Array.FindAll(bombs, b => b._initialPosition.x == -10f).Length);
        Assert.Equal(100f - 20, player.health);
    }
}
