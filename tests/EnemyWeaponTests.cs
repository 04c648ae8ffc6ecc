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
        Singleton<UpdateManager>.applicationIsQuitting = false;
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
}
