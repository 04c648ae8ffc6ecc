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
        Singleton<UpdateManager>.applicationIsQuitting = Singleton<ShipManager>.applicationIsQuitting = false;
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
}
