// Job "enemies": the weapons and projectiles besides the gunner's, each built as an enemy's prefab
// holds it beside the player, run over frames.
using UnityEngine;
using Xunit;

public class EnemyWeaponTests : EngineTest
{
    Player player;

    // The level: the update manager and the player on its own layer, at playerAt.
    void BuildPlayer(Vector3 playerAt, System.Action scene = null)
    {
        EngineLoop.Build(() =>
        {
            new GameObject("UpdateManager").AddComponent<UpdateManager>();
            var body = new GameObject("Player");
            body.tag = "Player";
            body.layer = GameLayers.Player;
            body.transform.position = playerAt;
            body.AddComponent<CapsuleCollider>();
            player = body.AddComponent<Player>();
            new GameObject("PlayerInput").AddComponent<PlayerInput>().player = body.AddComponent<PlayerCharacter>();
            scene?.Invoke();
        });
    }

    // A mine that meets nothing explodes when its lifetime ends: the blast from where it was fired
    // takes 30 × (1 − 4/10) = 18 off the player 4 away.
    [Fact]
    public void AMineExplodesAtTheEndOfItsLifetime()
    {
        BuildPlayer(new Vector3(0, 0, 4));
        var mine = new GameObject("Mine").AddComponent<ProjectileMine>();
        mine._c = mine.gameObject.AddComponent<SphereCollider>();
        mine._r = mine.gameObject.AddComponent<Rigidbody>();
        mine._hitType = ProjectileBase.HitType.Explosion;
        mine._damageTarget = mine._initialDamageTarget = ProjectileBase.DamageTarget.Player;
        mine._velocity = new Vector3(0, 0, -5);
        mine._explosionLayerMask = 1 << GameLayers.Player;
        mine._explosionDamage = 30;
        mine._explosionRadius = 10;
        mine.OnSpawn(Vector3.zero, Vector3.back);
        EngineLoop.Frames(50); // its lifetime is 1 s
        Assert.Equal(100f, player.health);
        EngineLoop.Frames(20);
        Assert.Equal(100f - 18, player.health);
        Assert.False(mine.IsProjectileAlive);
    }

    // A PlayerHealth body (Rigidbody and collider) at `at`, as the player's prefab holds it.
    static PlayerHealth Body(Vector3 at)
    {
        var go = new GameObject("Body");
        go.transform.position = at;
        go.AddComponent<BoxCollider>();
        var health = go.AddComponent<PlayerHealth>();
        health._rigidbody = go.AddComponent<Rigidbody>();
        return health;
    }

    // A melee weapon whose action is taken up (ResumeAction) hurts the body its trigger meets: its
    // damage off the health and a push away; a blade at rest, or cooling down, does nothing.
    [Fact]
    public void AMeleeWeaponHurtsWhatItsTriggerMeetsOnlyWhileAttacking()
    {
        EnemyWeaponMelee blade = null;
        PlayerHealth body = null;
        BuildPlayer(new Vector3(0, 0, 50), () =>
        {
            blade = new GameObject("Blade").AddComponent<EnemyWeaponMelee>();
            blade.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            blade.weaponDamage = 1;
            blade.knockbackForce = 5;
            blade.weaponCooldown = 1;
            body = Body(new Vector3(0, 0, 10));
        });
        body.transform.position = Vector3.zero; // at rest: met, but no harm
        EngineLoop.Frames(5);
        body.transform.position = new Vector3(0, 0, 10);
        EngineLoop.Frames(5);
        Assert.Equal(3, body.health);

        blade.ResumeAction();
        body.transform.position = Vector3.zero;
        EngineLoop.Frames(5);
        Assert.Equal(2, body.health);
        Assert.True(blade._weaponCooldownTimer > 0);
    }

    // A particle weapon's spray hurts what its particles hit only while attacking, once its delay is over.
    [Fact]
    public void AParticleWeaponsSprayHurtsAfterItsDelay()
    {
        BuildPlayer(Vector3.zero);
        var body = Body(Vector3.zero);
        var sprayer = new GameObject("Sprayer").AddComponent<ParticleWeapon>();
        sprayer.weaponDamage = 1;
        sprayer.delay = 0.5f;
        EngineLoop.Frame();
        sprayer.OnParticleCollision(body.gameObject);
        Assert.Equal(3, body.health);
        sprayer.ResumeAction();
        sprayer.OnParticleCollision(body.gameObject);
        Assert.Equal(3, body.health);
        EngineLoop.Frames(60);
        sprayer.OnParticleCollision(body.gameObject);
        Assert.Equal(2, body.health);
        sprayer.StopAction(false);
        sprayer.OnParticleCollision(body.gameObject);
        Assert.Equal(2, body.health);
    }

    // A beam taken up tracks the player for its tracking time, holds its aim for its cancel time as
    // a warning, then fires once along it: the player still in its line takes its damage, one who
    // stepped out meanwhile doesn't.
    [Fact]
    public void ABeamTracksWarnsAndFiresAlongItsHeldAim()
    {
        BuildPlayer(new Vector3(5, 0, 10));
        var beam = new GameObject("Beam").AddComponent<BeamWeapon>();
        beam.weaponDamage = 10;
        beam._trackingTime = 1f;
        beam._cancelTime = 0.5f;
        beam._weaponLayerMask = 1 << GameLayers.Player;
        EngineLoop.Frame();
        beam.ResumeAction();
        EngineLoop.Frames(30);
        Assert.Equal(BeamWeapon.Status.TRACKING, beam.status);
        player.transform.position = new Vector3(0, 0, 10);
        EngineLoop.Frames(40);
        Assert.Equal(eBeamAIMode.warning, beam.AImode);
        Assert.Equal(0f, Vector3.Angle(beam.transform.forward, Vector3.forward), 1);
        EngineLoop.Frames(40);
        Assert.Equal(BeamWeapon.Status.INACTIVE, beam.status);
        Assert.Equal(90f, player.health);

        beam.ResumeAction();
        EngineLoop.Frames(70);
        player.transform.position = new Vector3(-5, 0, 10);
        EngineLoop.Frames(40);
        Assert.False(beam.IsAttacking);
        Assert.Equal(90f, player.health);
    }

    // A shock taken up charges over its attack length, then hurts the player within its reach (and
    // throws them away and up); a player above its height difference is spared; disarmed, it
    // doesn't attack at all.
    [Fact]
    public void AShockHurtsThePlayerWithinItsReachAfterItsCharge()
    {
        BuildPlayer(new Vector3(3, 0, 0));
        var shocker = new GameObject("Shocker").AddComponent<ShockWeapon>();
        shocker.weaponDamage = 10;
        shocker.attackLength = 0.5f;
        shocker.shockDistance = 4f;
        shocker.shockHeightDifference = 1f;
        shocker.shockDistanceToIgnoreHeightDifference = 1.5f;
        shocker.shockPlayerForce = 6f;
        shocker.shockPlayerUpForce = 2f;
        shocker._shockHurtsPlayer = true;
        EngineLoop.Frame();
        shocker.ResumeAction();
        EngineLoop.Frames(20);
        Assert.Equal(100f, player.health);
        EngineLoop.Frames(20);
        Assert.Equal(90f, player.health);
        Assert.True(player.transform.position.x > 3 && player.transform.position.y > 0);
        Assert.False(shocker.IsAttacking);

        player.transform.position = new Vector3(3, 3, 0);
        shocker.ResumeAction();
        EngineLoop.Frames(40);
        Assert.Equal(90f, player.health);

        shocker.m_disarmed = true;
        shocker.ResumeAction();
        Assert.False(shocker.IsAttacking);
    }
}
