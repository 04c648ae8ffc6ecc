// Job "enemies": the enemy kinds' own behaviours and the weapons they carry, each built as its
// prefab holds it beside the player, run over frames.
using UnityEngine;
using Xunit;

public class EnemyKindsTests : EngineTest
{
    Player player;

    // The level: the update manager and the player on its own layer, tracked by the enemies' knit
    // space and held as the ship manager's ship.
    void Level(Vector3 playerAt, System.Action scene)
    {
        Singleton<ShipManager>.applicationIsQuitting = false;
        EnemyWeapon._attackCooldownUntil = 0f;
        EngineLoop.Build(() =>
        {
            new GameObject("UpdateManager").AddComponent<UpdateManager>();
            var body = new GameObject("Player");
            body.tag = "Player";
            body.layer = GameLayers.Player;
            body.transform.position = playerAt;
            player = body.AddComponent<Player>();
            body.AddComponent<KnitSpaceTrackedObject>();
            new GameObject("ShipManager").AddComponent<ShipManager>().ShipCollider = body.AddComponent<CapsuleCollider>();
            scene();
        });
        // The loader's blanks for unset collider fields have no shape: a scene holds none.
        foreach (var blank in Object.FindObjectsOfType<Collider>())
            if (blank.GetType() == typeof(Collider)) blank.enabled = false;
    }

    // An enemy of kind T at `at` with its collider, its colliders' holder and a head, as its prefab holds it.
    static T Kind<T>(Vector3 at) where T : Enemy
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.position = at;
        var enemy = go.AddComponent<T>();
        enemy._collider = go.AddComponent<BoxCollider>();
        enemy._colliderThing = go.AddComponent<EnemyColliders>();
        enemy.maxHealth = 5;
        enemy.head = new GameObject("Head").transform;
        enemy.head.SetParent(go.transform, false);
        return enemy;
    }

    // The spawner's part once the enemy is in the scene: Setup, then EnemyStart.
    static void Spawned(Enemy enemy)
    {
        enemy.Setup();
        enemy.EnemyStart();
    }

    // The player's Start makes it the LocalPlayer: a gunner that needs line of sight to attack
    // goes back to alerted on the player it still sees after its beam, and with a wall in between
    // waits for its view instead of attacking again.
    [Fact]
    public void AnEnemySeesThePlayerThroughLocalPlayer()
    {
        Enemy gunner = null;
        Level(new Vector3(0, 0, 8), () =>
        {
            gunner = Kind<Enemy>(Vector3.zero);
            gunner.alertDist = 12;
            gunner.loseTargetDist = 30;
            gunner.attackRequiresLineOfSight = true;
            gunner._lineOfSightMask = 1 << GameLayers.Ground;
            var gun = new GameObject("Beam").AddComponent<BeamWeapon>();
            gun.transform.SetParent(gunner.head, false);
            gun._trackingTime = 0.2f;
            gun._cancelTime = 0.1f;
            gunner.weapons.Add(gun);
        });
        Spawned(gunner);
        Assert.True(EngineLoop.RunUntil(() => gunner.currentState == Enemy.State.Attacking, 200));
        Assert.Equal(player.gameObject, LocalPlayer.player);
        Assert.True(EngineLoop.RunUntil(() => gunner.currentState != Enemy.State.Attacking, 200));
        Assert.Equal(Enemy.State.Alerted, gunner.currentState);
        Assert.True(gunner.HasLineOfSight);

        var wall = new GameObject("Wall").AddComponent<BoxCollider>();
        wall.gameObject.layer = GameLayers.Ground;
        wall.transform.position = new Vector3(0, 0, 4);
        wall.size = new Vector3(4, 4, 0.5f);
        Assert.False(EngineLoop.RunUntil(() => gunner.currentState == Enemy.State.Attacking, 200));
        Assert.False(gunner.HasLineOfSight);
    }

    // A tripwire's beam trigger hands what crosses it to its weapon (TripwireWeapon.OnBeamTriggerEntered):
    // a damageable with a target point trips the beam, which lashes out to it over 0.25 s and kills it.
    [Fact]
    public void ATripwireBeamKillsTheEnemyThatCrossesIt()
    {
        Enemy victim = null;
        Level(new Vector3(0, 0, -20), () =>
        {
            new GameObject("Terrain").AddComponent<Terrain>();
            var tripwire = Kind<EnemyTripwire>(new Vector3(0, 0, 10));
            var weapon = new GameObject("Weapon").AddComponent<TripwireWeapon>();
            weapon.transform.SetParent(tripwire.transform, false);
            weapon.gameObject.AddComponent<LineRenderer>();
            weapon._hudEffectClone = new GameObject("Zap").AddComponent<HUDEffect>();
            var beam = new GameObject("Beam").AddComponent<BoxCollider>();
            beam.isTrigger = true;
            beam.transform.SetParent(weapon.transform, false);
            beam.center = new Vector3(-5, 0, 0);
            beam.size = new Vector3(10, 1, 1);
            weapon._tripwireBeamTrigger = beam.gameObject.AddComponent<TripwireBeamTriggerProxy>();
            tripwire.weapons.Add(weapon);
            victim = Kind<Enemy>(new Vector3(-5, 0, 15));
            victim.gameObject.AddComponent<Rigidbody>();
            victim.gameObject.AddComponent<TargetPoint>();
        });
        EngineLoop.Frames(10);
        Assert.True(victim.GetIsAlive());
        victim.transform.position = new Vector3(-5, 0, 10); // into the beam
        EngineLoop.Frames(10);
        Assert.True(victim.GetIsAlive());
        EngineLoop.Frames(10);
        Assert.False(victim.GetIsAlive());
    }

    // The player walking into a forcefield's trigger raises its weapon's shock area (the danger
    // spring): the field shows, its eyes open past 0.6 and the player is in range once the spring is
    // up; walking out lowers it again.
    [Fact]
    public void AForcefieldRaisesItsShockAreaWhileThePlayerIsInItsTrigger()
    {
        EnemyForcefield forcefield = null;
        ForcefieldWeapon weapon = null;
        Level(new Vector3(0, 0, 20), () =>
        {
            forcefield = Kind<EnemyForcefield>(Vector3.zero);
            forcefield.gameObject.AddComponent<Rigidbody>().isKinematic = true;
            var trigger = new GameObject("Trigger").AddComponent<SphereCollider>();
            trigger.transform.SetParent(forcefield.transform, false);
            trigger.isTrigger = true;
            trigger.radius = 3;
            forcefield._forcefieldColliderTrigger = trigger;
            weapon = new GameObject("Weapon").AddComponent<ForcefieldWeapon>();
            weapon.transform.SetParent(forcefield.transform, false);
            var field = new GameObject("Field").AddComponent<MeshRenderer>();
            field.sharedMaterial.EnableKeyword("_USE_MATPROP");
            weapon.forcefieldRenderers = new Renderer[] { field };
            weapon.forcefieldEyeObjects = new[] { new GameObject("Eye").AddComponent<EnemyEyeAnimator>() };
            forcefield.weapons.Add(weapon);
        });
        Spawned(forcefield);
        EngineLoop.Frames(60);
        Assert.False(weapon.forcefieldEyeObjects[0].Active);

        player.transform.position = new Vector3(0, 0, 2);
        EngineLoop.Frames(2);
        Assert.True(weapon.forcefieldRenderers[0].gameObject.activeSelf);
        Assert.False(weapon.GetIsPlayerInRange());
        Assert.True(EngineLoop.RunUntil(weapon.GetIsPlayerInRange, 1200));
        Assert.True(weapon.forcefieldEyeObjects[0].Active);

        player.transform.position = new Vector3(0, 0, 20);
        Assert.True(EngineLoop.RunUntil(() => !weapon.forcefieldEyeObjects[0].Active, 1200));
        Assert.False(weapon.GetIsPlayerInRange());
    }

    // A rollerball on the ground is pushed at the ship each physics step; in the air it isn't;
    // rolling into the ship's damageable takes its bump damage off it.
    [Fact]
    public void ARollerballRollsAtTheShipAndBumpsIt()
    {
        EnemyRollerball roller = null;
        ShipDamageable ship = null;
        Level(new Vector3(0, 0, 10), () =>
        {
            var ground = new GameObject("Ground").AddComponent<BoxCollider>();
            ground.gameObject.layer = GameLayers.Ground;
            ground.transform.position = new Vector3(0, -0.5f, 0);
            ground.size = new Vector3(100, 1, 100);
            roller = Kind<EnemyRollerball>(Vector3.zero);
            roller.gameObject.AddComponent<Rigidbody>();
            roller.bumpDamage = 3;
            ship = player.gameObject.AddComponent<ShipDamageable>();
            ship.maxHealth = 10;
        });
        Spawned(roller);
        EngineLoop.Frames(2);
        Vector3 rolling = roller._r.velocity;
        Assert.Equal(0f, Vector3.Angle(rolling, Vector3.forward), 1);

        roller.transform.position = new Vector3(0, 5, 0);
        EngineLoop.Frames(2);
        Assert.Equal(rolling.z, roller._r.velocity.z, 3);

        roller.transform.position = new Vector3(0, 0, 9.5f);
        EngineLoop.Frames(2);
        Assert.Equal(10 - 3, ship.currentHealth);
    }

    // A balloon bobs about where it started by its sine distance; a hit stuns it and sets off its
    // death gadget.
    [Fact]
    public void ABalloonBobsAndAHitSetsOffItsDeathGadget()
    {
        EnemyBalloon balloon = null;
        Level(new Vector3(0, 0, 30), () =>
        {
            balloon = Kind<EnemyBalloon>(new Vector3(0, 5, 0));
            balloon.sineMovementDist = 2;
            balloon.canBeStunned = true;
            balloon._deathGadget = new GameObject("Gadget").AddComponent<EnemyWeapon>();
        });
        Spawned(balloon);
        float low = 99, high = -99;
        for (int i = 0; i < 400; i++, EngineLoop.Frame())
        {
            low = Mathf.Min(low, balloon.transform.position.y);
            high = Mathf.Max(high, balloon.transform.position.y);
        }
        Assert.Equal(3f, low, 1);
        Assert.Equal(7f, high, 1);
        Assert.False(balloon._deathGadget.IsAttacking);

        balloon.ReceiveDamage(null, 1, 0f, balloon.transform.position, Vector3.forward);
        Assert.Equal(Enemy.State.Stunned, balloon.currentState);
        Assert.True(balloon._deathGadget.IsAttacking);
    }

    // A UFO is shown only while its wave is active and rises while nothing alerts it; a hit turns its
    // tripwires' colours; its death breaks its parts into debris (a body and a convex collider each),
    // and the wreck is gone after the UFO's lifetime.
    [Fact]
    public void AUfoShowsWithItsWaveAndBreaksIntoDebrisWhenKilled()
    {
        EnemyUFO ufo = null;
        EnemyTripwire tripwire = null;
        Renderer hull = null;
        Level(new Vector3(0, 0, 30), () =>
        {
            ufo = Kind<EnemyUFO>(Vector3.zero);
            ufo.gameObject.AddComponent<Rigidbody>();
            ufo.gameObject.AddComponent<EnemyDetector>();
            ufo.UFOLifetime = 1f;
            hull = new GameObject("Hull").AddComponent<MeshRenderer>();
            hull.transform.SetParent(ufo.transform, false);
            ufo.waveManager = new GameObject("Wave").AddComponent<EnemyWave>();
            tripwire = Kind<EnemyTripwire>(Vector3.zero);
            tripwire.transform.SetParent(ufo.transform, false);
        });
        Spawned(ufo);
        EngineLoop.Frames(2);
        Assert.False(hull.enabled);
        ufo.waveManager.isSpawned = true;
        float y = ufo.transform.position.y;
        EngineLoop.Frames(2);
        Assert.True(hull.enabled);
        Assert.True(ufo.transform.position.y > y);

        ufo.ReceiveDamage(null, 1, 0f, ufo.transform.position, Vector3.forward);
        Assert.Equal(Color.red, tripwire.bossColor);
        ufo.ReceiveDamage(null, 4, 0f, ufo.transform.position, Vector3.forward);
        Assert.True(hull.GetComponent<Rigidbody>() != null && hull.GetComponent<MeshCollider>().convex);
        Assert.Equal(HealthState.Dead, ufo.HealthState);
        EngineLoop.Frames(70);
        Assert.True(ufo == null);
    }

    // A killed mimic is despawned by the enemy manager, with no card left behind.
    [Fact]
    public void AKilledMimicIsDespawned()
    {
        EnemyMimic mimic = null;
        Level(new Vector3(0, 0, 30), () =>
        {
            new GameObject("EnemyManager").AddComponent<EnemyManager>();
            mimic = Kind<EnemyMimic>(Vector3.zero);
            mimic.dropsCard = Resources.Load<PlayerCardData>("Cards/CARD_PISTOL");
        });
        Spawned(mimic);
        EngineLoop.Frames(2);
        mimic.ReceiveDamage(null, 5, 0f, mimic.transform.position, Vector3.forward);
        EngineLoop.Frame();
        Assert.True(mimic == null);
        Assert.Null(Object.FindObjectOfType<CardPickup>());
    }

    // A shocker hangs suspended (hidden, its weapon put away) until the player's telefrag takes hold
    // of it, which disarms it into its fire state.
    [Fact]
    public void AShockerHangsSuspendedUntilATelefragDisarmsIt()
    {
        EnemyShocker shocker = null;
        Level(new Vector3(0, 0, 5), () =>
        {
            shocker = Kind<EnemyShocker>(Vector3.zero);
            shocker.alertDist = 12;
            shocker.weapons.Add(shocker._shockWeapon = new GameObject("Shock").AddComponent<ShockWeapon>());
        });
        Spawned(shocker);
        EngineLoop.Frames(30);
        Assert.Equal(Enemy.State.Hidden, shocker.currentState);
        Assert.Null(shocker.CurrentWeapon);

        shocker.OnTelefragStart();
        Assert.Equal(Enemy.State.Attacking, shocker.currentState);
        Assert.Equal(HealthState.Disarmed, shocker.HealthState);
    }

    // A jumper that can jump does so once its jump time is up: on an aggro jump (the first roll of
    // this seed) it leaves its node for the free node of its network nearest the ship, landing there
    // after the jump time, and jumps no more.
    [Fact]
    public void AJumperJumpsToTheNodeNearestTheShip()
    {
        EnemyJumper jumper = null;
        EnemyWaypoint[] nodes = null;
        Level(new Vector3(0, 0, 30), () =>
        {
            nodes = System.Array.ConvertAll(new[] { 0f, 10f, -10f }, z =>
            {
                var node = new GameObject("Node").AddComponent<EnemyWaypoint>();
                node.transform.position = new Vector3(0, 0, z);
                return node;
            });
            jumper = Kind<EnemyJumper>(Vector3.zero);
            jumper.gameObject.AddComponent<Rigidbody>();
            jumper.SetNodeNetwork(nodes);
            jumper.canJump = true;
            jumper.jumpTime = 0.5f;
            jumper.jumpRadius = 5;
        });
        Spawned(jumper);
        Random.InitState(1);
        EngineLoop.Frames(40);
        Assert.Equal(nodes[1], jumper.currentWaypoint);
        Assert.NotEqual(nodes[1].transform.position, jumper.transform.position);
        EngineLoop.Frames(30);
        Assert.Equal(nodes[1].transform.position, jumper.transform.position);
        Assert.False(jumper.canJump);
        EngineLoop.Frames(60);
        Assert.Equal(nodes[1], jumper.currentWaypoint);
    }

    // A jumper with the ship within its jump radius finds no node for the aggro jump and reloads instead (until the
    // next step: it sets no reload time).
    [Fact]
    public void AJumperWithNoNodeToJumpToReloads()
    {
        EnemyJumper jumper = null;
        Level(new Vector3(0, 0, 3), () =>
        {
            var node = new GameObject("Node").AddComponent<EnemyWaypoint>();
            jumper = Kind<EnemyJumper>(Vector3.zero);
            jumper.gameObject.AddComponent<Rigidbody>();
            jumper.SetNodeNetwork(new[] { node });
            jumper.canJump = true;
            jumper.jumpTime = 0.5f;
            jumper.jumpRadius = 5;
        });
        Spawned(jumper);
        Enemy.State? afterJump = null;
        System.Action step = () => { if (!jumper.canJump && afterJump == null) afterJump = jumper.currentState; };
        EngineLoop.AfterFixedStep += step;
        Random.InitState(1);
        EngineLoop.RunUntil(() => afterJump != null, 60);
        EngineLoop.AfterFixedStep -= step;
        Assert.Equal(Enemy.State.Reloading, afterJump);
    }

    // A hit knocks a demon ball away from where it struck (10 along that line); idle, the ball's body
    // slows by a tenth each physics step.
    [Fact]
    public void AHitKnocksADemonBallBackAndIdleItSlows()
    {
        EnemyDemonBall demon = null;
        Level(new Vector3(0, 0, 30), () =>
        {
            demon = Kind<EnemyDemonBall>(Vector3.zero);
            demon._rigidbodyCache = demon.gameObject.AddComponent<Rigidbody>();
        });
        Spawned(demon);
        demon.ReceiveDamage(null, 1, 0f, new Vector3(0, 0, -1), Vector3.forward);
        Assert.Equal(new Vector3(0, 0, 10), demon._r.velocity);
        EngineLoop.Frames(2);
        Assert.InRange(demon._r.velocity.z, 0.1f, 9.5f);
        EngineLoop.Frames(60);
        Assert.True(demon._r.velocity.z < 0.1f);
    }

    // A chase controller runs its chaser along each chase path for the path's time (running), then
    // holds it at the path's wait position for the wait time (waiting), and leaves it at rest.
    [Fact]
    public void AChaserRunsItsPathThenWaits()
    {
        EnemyChaser chaser = null;
        ChaseController chase = null;
        ChasePath path = null;
        Level(new Vector3(0, 0, 40), () =>
        {
            chaser = Kind<EnemyChaser>(Vector3.zero);
            path = new GameObject("Path").AddComponent<ChasePath>();
            path.spline = new GameObject("Spline").AddComponent<BezierSolution.BezierSpline>();
            foreach (float z in new[] { 0f, 20f })
            {
                var point = new GameObject("Point").AddComponent<BezierSolution.BezierPoint>();
                point.transform.SetParent(path.spline.transform, false);
                point.transform.position = new Vector3(0, 0, z);
            }
            path.waitPosition = path.transform;
            path.transform.position = new Vector3(5, 0, 25);
            path.chasePathTime = 1f;
            path.chaseWaitTime = 1f;
            chase = new GameObject("Chase").AddComponent<ChaseController>();
            chase.chaser = chaser;
            chase.chasePaths.Add(path);
        });
        Spawned(chaser);
        chase.DoChaseRoutine();
        EngineLoop.Frames(30);
        Assert.Equal(EnemyChaser.ChaseState.Running, chaser._currentChaseState);
        Assert.InRange(chaser.transform.position.z, 8f, 12f);
        EngineLoop.Frames(40);
        Assert.Equal(EnemyChaser.ChaseState.Waiting, chaser._currentChaseState);
        Assert.Equal(new Vector3(5, 0, 25), chaser.transform.position);
        EngineLoop.Frames(60);
        Assert.Equal(EnemyChaser.ChaseState.None, chaser._currentChaseState);
    }
}
