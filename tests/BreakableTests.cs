// Job "breakables": explosive barrels spawned by the level's ObjectSpawners break under the player's
// hits, and a breaking barrel's blast hurts the breakables around it by the Damage model's falloff,
// pushes them away, and sets off a barrel it breaks.
using UnityEngine;
using Xunit;

public class BreakableTests : EngineTest
{
    // The level: the particle manager, the scene's barrel prefab (on the fragile environment layer, with a body) and one
    // spawner of an explosive barrel at each x.
    static BreakableBarrel[] BuildBarrels(params float[] xs)
    {
        Resources.RegisterPrefab("Test/Barrel", () =>
        {
            var go = new GameObject("Barrel");
            go.layer = GameLayers.FragileEnvironment;
            var barrel = go.AddComponent<BreakableBarrel>();
            barrel._collider = go.AddComponent<BoxCollider>();
            go.AddComponent<Rigidbody>();
            return go;
        });
        var prefab = Resources.Load<GameObject>("Test/Barrel");
        var spawners = new ObjectSpawner[xs.Length];
        EngineLoop.Build(() =>
        {
            new GameObject("Scene").AddComponent<Scene>().barrelPrefab = prefab;
            new GameObject("ParticleManager").AddComponent<ParticleManager>();
            for (int i = 0; i < xs.Length; i++)
            {
                spawners[i] = new GameObject("BarrelSpawner").AddComponent<ObjectSpawner>();
                spawners[i]._objectType = ObjectSpawner.Type.ExplosiveBarrel;
                spawners[i].spawnOnStart = true;
                spawners[i].transform.position = new Vector3(xs[i], 0, 0);
            }
        });
        EngineLoop.Frames(2);
        var barrels = new BreakableBarrel[xs.Length];
        for (int i = 0; i < xs.Length; i++) barrels[i] = spawners[i]._spawnedObject.GetComponent<BreakableBarrel>();
        return barrels;
    }

    [Fact]
    public void ABarrelBrokenByHitsBlastsItsNeighboursByDistanceAndPushesThem()
    {
        var b = BuildBarrels(0, 10, 30);
        Assert.Equal(Breakable.BREAKABLE_HEALTH, b[1].currentHealth);

        b[0].OnHit(b[0].transform.position, 25);
        Assert.True(b[0].GetIsAlive());
        b[0].OnHit(b[0].transform.position, 15);
        Assert.False(b[0].GetIsAlive());
        // 40 bomb damage falling off over the 40 radius: 10 away takes 30, 30 away takes 10.
        Assert.Equal(40 - 30, b[1].currentHealth);
        Assert.Equal(40 - 10, b[2].currentHealth);
        Vector3 push = b[1].GetComponent<Rigidbody>().velocity;
        Assert.True(push.x > 0 && push.y > 0);
        EngineLoop.Frames(2);
        Assert.True(b[0] == null);
        Assert.True(b[1].GetIsAlive());
    }

    // A barrel left weak enough breaks in the blast and explodes in turn.
    [Fact]
    public void ABlastThatBreaksABarrelSetsItOff()
    {
        var b = BuildBarrels(0, 10, 30);
        b[1].OnHit(b[1].transform.position, 10);
        b[0].OnHit(b[0].transform.position, 40);
        Assert.False(b[1].GetIsAlive());
        // The third takes 10 from the first blast and 20 from the second (20 away): 10 left.
        Assert.Equal(40 - 10 - 20, b[2].currentHealth);
    }

    // A barrel that only breaks by a direct call ignores hits, but a blast still sets it off.
    [Fact]
    public void AManualBreakOnlyBarrelIgnoresHitsButNotBlasts()
    {
        var b = BuildBarrels(0, 5);
        b[1].manualBreakOnly = true;
        Assert.False(b[1].OnHit(b[1].transform.position, 40));
        Assert.Equal(40, b[1].currentHealth);
        b[0].OnHit(b[0].transform.position, 40);
        Assert.Equal(40 - 35, b[1].currentHealth);
    }

    // A crate as a level holds it: a Breakable of 40 health on the fragile environment layer.
    static Breakable Crate(float x)
    {
        var go = new GameObject("Crate");
        go.layer = GameLayers.FragileEnvironment;
        go.transform.position = new Vector3(x, 0, 0);
        var crate = go.AddComponent<Breakable>();
        crate._collider = go.AddComponent<BoxCollider>();
        crate.maxHealth = Breakable.BREAKABLE_HEALTH;
        return crate;
    }

    // A projectile's explosion (ProjectileBase.Explode) hurts the breakables in its radius by the
    // falloff: 80 damage over 20 units breaks the crate 5 away (60), leaves the one 15 away at 20.
    [Fact]
    public void AnExplosionHurtsBreakablesByTheFalloff()
    {
        Breakable near = null, mid = null, far = null;
        EngineLoop.Build(() =>
        {
            new GameObject("ParticleManager").AddComponent<ParticleManager>();
            near = Crate(5); mid = Crate(15); far = Crate(25);
        });
        EngineLoop.Frame();
        ProjectileBase.Explode(new Collider[0], Vector3.zero, 20f, 80, 1 << GameLayers.FragileEnvironment, ProjectileBase.DamageTarget.Damageable, null);
        Assert.False(near.GetIsAlive());
        Assert.Equal(40 - 20, mid.currentHealth);
        Assert.Equal(40, far.currentHealth);
    }

    // A breakable trigger (a falling weight with a body) breaks what it lands on with its collision
    // damage, but leaves the damageable types it excludes.
    [Fact]
    public void ABreakableTriggerBreaksWhatItHitsButNotTheExcludedTypes()
    {
        Breakable crate = null, platform = null;
        EngineLoop.Build(() =>
        {
            new GameObject("ParticleManager").AddComponent<ParticleManager>();
            crate = Crate(0);
            platform = Crate(10);
            platform._damageableType = BaseDamageable.DamageableType.Platform;
            foreach (float x in new[] { 0f, 10f })
            {
                var weight = new GameObject("Weight");
                weight.transform.position = new Vector3(x, 3, 0);
                weight.AddComponent<BoxCollider>();
                weight.AddComponent<Rigidbody>();
                var trigger = weight.AddComponent<BreakableTrigger>();
                trigger._collisionEnterDamage = 40;
                trigger.excludeTypes = new[] { BaseDamageable.DamageableType.Platform };
            }
        });
        EngineLoop.Frames(2);
        Assert.True(crate.GetIsAlive());
        foreach (var trigger in Object.FindObjectsOfType<BreakableTrigger>())
            trigger.transform.position += Vector3.down * 3;
        EngineLoop.Frames(4);
        Assert.False(crate.GetIsAlive());
        Assert.Equal(40, platform.currentHealth);
    }

    // A breakable with a fracture effect shatters when it breaks: the whole mesh hides, its chunks
    // come loose, and each is gone when its lifetime (at most 1.6 s) is over.
    [Fact]
    public void ABreakingBreakableShattersIntoChunksThatExpire()
    {
        Breakable crate = null;
        BreakableFractureFX fx = null;
        EngineLoop.Build(() =>
        {
            new GameObject("UpdateManager").AddComponent<UpdateManager>();
            new GameObject("ManagerRefs").AddComponent<ManagerRefs>();
            new GameObject("ParticleManager").AddComponent<ParticleManager>();
            crate = Crate(0);
            fx = new GameObject("Fracture").AddComponent<BreakableFractureFX>(); // beside the crate, as its Setup leaves it
            fx._wholeMesh = new GameObject("Whole");
            fx._wholeMesh.transform.SetParent(fx.transform, false);
            fx._chunks = new BreakableFractureChunk[2];
            for (int i = 0; i < 2; i++)
            {
                var chunk = new GameObject("Chunk").AddComponent<BreakableFractureChunk>();
                chunk.transform.SetParent(fx.transform, false);
                chunk._collider = chunk.gameObject.AddComponent<BoxCollider>();
                chunk._renderer = chunk.gameObject.AddComponent<MeshRenderer>();
                chunk._rigidbody = chunk.gameObject.AddComponent<Rigidbody>();
                fx._chunks[i] = chunk;
            }
            crate._fractureFX = fx;
        });
        EngineLoop.Frame();
        crate.OnHit(crate.transform.position, 40);
        Assert.False(crate.GetIsAlive());
        Assert.False(fx._wholeMesh.activeSelf);
        Assert.All(fx._chunks, c => Assert.True(c.Dislodged && c.gameObject.activeSelf));
        EngineLoop.Frames(2);
        Assert.True(fx != null); // the effect outlives the crate it was on
        EngineLoop.Frames(100);
        Assert.Empty(fx._chunks);
    }

    // The BookOfLife opens (particles, open sound and drone) when the tracked character comes within
    // its open distance, closes when it leaves, and a bomb destroys it.
    [Fact]
    public void TheBookOfLifeOpensNearTheCharacterAndABombDestroysIt()
    {
        BookOfLife book = null;
        CharacterTracker tracker = null;
        EngineLoop.Build(() =>
        {
            new GameObject("UpdateManager").AddComponent<UpdateManager>();
            new GameObject("ManagerRefs").AddComponent<ManagerRefs>();
            tracker = new GameObject("CharacterTracker").AddComponent<CharacterTracker>();
            tracker.transform.position = new Vector3(0, 0, 20);
            book = new GameObject("BookOfLife").AddComponent<BookOfLife>();
            book._collider = book.gameObject.AddComponent<BoxCollider>();
            book.soundPlayer = book.gameObject.AddComponent<SoundPlayer>();
            book.bookOpenDistance = 6f;
        });
        EngineLoop.Frames(2);
        Assert.False(book._bookIsOpen);
        tracker.transform.position = new Vector3(0, 0, 4);
        EngineLoop.Frames(2);
        Assert.True(book._bookIsOpen && book._openParticles.isPlaying && book.bookAnimator.GetBool("IsOpen"));
        Assert.Contains(BookOfLife.AUDIO_BOOKOFLIFE_DRONE, book.soundPlayer._playing);
        tracker.transform.position = new Vector3(0, 0, 7);
        EngineLoop.Frames(2);
        Assert.False(book._bookIsOpen || book._openParticles.isPlaying);
        Assert.DoesNotContain(BookOfLife.AUDIO_BOOKOFLIFE_DRONE, book.soundPlayer._playing);

        book.OnHitBomb(Vector3.up, 1);
        EngineLoop.Frame();
        Assert.True(book == null);
    }

    // The Exploder's explosion takes its effect from the type's pool, prewarmed with switched-off
    // copies, places it at the blast and shakes the camera by the explosion's impulse (0.5).
    [Fact]
    public void TheExploderSpawnsItsEffectFromThePrewarmedPoolAndShakes()
    {
        Resources.RegisterPrefab("Test/Blast", () => new GameObject("Blast").AddComponent<ParticlePoolable>().gameObject);
        Exploder exploder = null;
        EngineLoop.Build(() =>
        {
            exploder = new GameObject("Exploder").AddComponent<Exploder>();
            exploder.explosionParticles = Resources.Load<GameObject>("Test/Blast").GetComponent<ParticlePoolable>();
        });
        exploder.PrewarmParticlePool(Exploder.ExploderPooledParticleType.Explosion, 3);
        var pool = PoolFactory._pools[exploder.explosionParticles.gameObject];
        Assert.Equal(3, pool.Count);
        Assert.All(pool, copy => Assert.False(copy.activeSelf));

        exploder.Explode(new Vector3(1, 2, 3));
        Assert.Equal(3, pool.Count);
        var blast = pool.Find(copy => copy.activeSelf);
        Assert.Equal(new Vector3(1, 2, 3), blast.transform.position);
        Assert.Equal(0.5f, GameCamera.Get()._shake);
        Assert.Null(exploder.GetParticlePoolable(Exploder.ExploderPooledParticleType.Smoke)); // no smoke effect set
    }

    // A broken crate drops the card it holds; a lore collectible, even one set to break only by a
    // direct call, breaks under hits once set up and drops none.
    [Fact]
    public void ABrokenCrateDropsItsCardALoreCollectibleNone()
    {
        Breakable crate = null;
        BreakableLoreCollectible lore = null;
        var card = Resources.Load<PlayerCardData>("Cards/CARD_HEALTH");
        EngineLoop.Build(() =>
        {
            new GameObject("ParticleManager").AddComponent<ParticleManager>();
            crate = Crate(0);
            crate.dropsCard = card;
            lore = new GameObject("Lore").AddComponent<BreakableLoreCollectible>();
            lore._collider = lore.gameObject.AddComponent<BoxCollider>();
            lore.manualBreakOnly = true;
            lore.dropsCard = card;
        });
        lore.Setup();
        crate.OnHit(crate.transform.position, 40);
        lore.OnHit(lore.transform.position, 40);
        Assert.False(lore.GetIsAlive());
        Assert.Equal("CARD_HEALTH", crate.GetDroppedCard()._currentCard.cardID);
        Assert.Null(lore.GetDroppedCard());
    }

    // A level's explosive crystal (outside a boss fight), its beam drawn to its line goal, breaks
    // under its health's worth of hits: bodies within 12 are pushed away and
    // the fractured crystal set beside it shows up broken.
    [Fact]
    public void AnExplosiveCrystalBreaksAndPushes()
    {
        BreakableCrystal crystal = null;
        Rigidbody box = null;
        BreakableFractureFX shards = null;
        EngineLoop.Build(() =>
        {
            new GameObject("ParticleManager").AddComponent<ParticleManager>();
            crystal = new GameObject("Crystal").AddComponent<BreakableCrystal>();
            crystal._collider = crystal.gameObject.AddComponent<BoxCollider>();
            crystal.beam = crystal.gameObject.AddComponent<LineRenderer>();
            crystal.maxHealth = Breakable.BREAKABLE_HEALTH;
            crystal.isExplosive = true;
            crystal.SetLineGoal(new GameObject("Goal").transform);
            crystal._crystalLineGoal.position = new Vector3(0, 10, 0);
            shards = new GameObject("Shards").AddComponent<BreakableFractureFX>();
            shards.gameObject.SetActive(false);
            crystal._additionalBreakable = shards;
            box = new GameObject("Box").AddComponent<Rigidbody>();
            box.gameObject.AddComponent<BoxCollider>();
            box.transform.position = new Vector3(6, 0, 0);
        });
        EngineLoop.Frame();
        Assert.Equal(new Vector3(0, 9.5f, 0), crystal.beam.GetPosition(19));
        crystal.OnHit(crystal.transform.position, Breakable.BREAKABLE_HEALTH);
        Assert.False(crystal.GetIsAlive());
        Assert.True(box.velocity.x > 0);
        Assert.True(shards.gameObject.activeSelf);
        Assert.Equal(1f, shards.FractureAmount);
    }

    // A green teleports in (its parts hidden for the leader's actor teleport time, 0.5 s), then
    // breaks under a hit of its health (none left), its death told to the reflections.
    [Fact]
    public void AGreenTeleportsInThenBreaks()
    {
        BreakableGreen green = null;
        EngineLoop.Build(() =>
        {
            new GameObject("ParticleManager").AddComponent<ParticleManager>();
            new GameObject("Tracker").AddComponent<CharacterTracker>().Leader = new GameObject("Leader").AddComponent<CharacterBase>();
            green = new GameObject("Green").AddComponent<BreakableGreen>();
            green._collider = green.gameObject.AddComponent<BoxCollider>();
            green.maxHealth = Breakable.BREAKABLE_HEALTH;
            green.hideBeforeTeleport = new GameObject("Body");
        });
        green.Setup();
        EngineLoop.Frames(20);
        Assert.False(green.hideBeforeTeleport.activeSelf);
        EngineLoop.Frames(20);
        Assert.True(green.hideBeforeTeleport.activeSelf);
        green.OnHit(green.transform.position, Breakable.BREAKABLE_HEALTH);
        Assert.Equal(0, green.currentHealth);
        Assert.False(green.GetIsAlive());
        Assert.Single(ReflectionManager.Instance._dead, green); // told once: the break doesn't kill it again
    }

    // A hit squashes the BookOfLife from its own scale (recorded on Start) and back; a hit of its
    // health destroys it.
    [Fact]
    public void TheBookOfLifeSquashesUnderAHitAndBreaksAtItsHealth()
    {
        BookOfLife book = null;
        EngineLoop.Build(() =>
        {
            book = new GameObject("BookOfLife").AddComponent<BookOfLife>();
            book._collider = book.gameObject.AddComponent<BoxCollider>();
            book.maxHealth = 20;
        });
        EngineLoop.Frame();
        book.OnHit(book.transform.position, 5);
        EngineLoop.Frame();
        Assert.True(book.transform.localScale.y > 0.5f);
        EngineLoop.Frames(60);
        Assert.Equal(Vector3.one, book.transform.localScale);
        book.OnHit(book.transform.position, 15);
        EngineLoop.Frame();
        Assert.True(book == null);
    }

    // Glass over a breakable platform: the player stepping into its trigger mounts the platform,
    // which breaks.
    [Fact]
    public void ThePlayerSteppingOnGlassBreaksItsPlatform()
    {
        BreakablePlatform platform = null;
        GameObject player = null;
        EngineLoop.Build(() =>
        {
            platform = new GameObject("Platform").AddComponent<BreakablePlatform>();
            platform._collider = platform.gameObject.AddComponent<BoxCollider>();
            platform.maxHealth = Breakable.BREAKABLE_HEALTH;
            var glass = new GameObject("Glass");
            glass.transform.SetParent(platform.transform, false);
            glass.transform.localPosition = Vector3.up;
            glass.AddComponent<BoxCollider>().isTrigger = true;
            glass.AddComponent<BreakGlass>().platform = platform;
            player = new GameObject("Player");
            player.transform.position = new Vector3(0, 4, 0);
            player.AddComponent<CharacterController>();
            player.AddComponent<MechController>().enabled = false;
        });
        EngineLoop.Frames(2);
        Assert.True(platform.GetIsAlive());
        player.transform.position = new Vector3(0, 1.5f, 0);
        EngineLoop.Frames(2);
        Assert.True(platform == null);
    }

    Enemy enemy;
    IceBlock block;

    // An enemy that freezes under a hit (it has a freeze length) freezes its ice block around it;
    // the block melts after its melt time, then is gone and lets go of the enemy.
    [Fact]
    public void AFrozenEnemysIceBlockMeltsAway()
    {
        FreezeEnemy();
        EngineLoop.Frames(62);
        Assert.Equal(IceBlock.IceBlockState.Melted, block._currentState);
        Assert.False(block._collider.enabled);
        EngineLoop.Frames(62);
        Assert.Equal(IceBlock.IceBlockState.Hidden, block._currentState);
        Assert.False(block.iceModelHolder.gameObject.activeSelf);
        Assert.Null(enemy.leftIceBlock);
    }

    // A bomb breaks a frozen block at once (it lets go of the enemy and melts no more); an unfrozen
    // block is no target for it.
    [Fact]
    public void ABombBreaksOnlyAFrozenIceBlock()
    {
        FreezeEnemy();
        block.OnHitBomb(Vector3.up, IceBlock.BOMB_DAMAGE);
        Assert.Equal(IceBlock.IceBlockState.Broken, block._currentState);
        Assert.False(block.iceModelHolder.gameObject.activeSelf || block._collider.enabled);
        Assert.Null(enemy.leftIceBlock);
        EngineLoop.Frames(70);
        Assert.Equal(IceBlock.IceBlockState.Broken, block._currentState);

        block.SetState(IceBlock.IceBlockState.Hidden, force: true);
        block.OnHitBomb(Vector3.up, IceBlock.BOMB_DAMAGE);
        Assert.Equal(IceBlock.IceBlockState.Hidden, block._currentState);
    }

    void FreezeEnemy()
    {
        EngineLoop.Build(() =>
        {
            new GameObject("UpdateManager").AddComponent<UpdateManager>();
            new GameObject("EnemyManager").AddComponent<EnemyManager>();
            enemy = new GameObject("Enemy").AddComponent<Enemy>();
            enemy._collider = enemy.gameObject.AddComponent<BoxCollider>();
            enemy._colliderThing = enemy.gameObject.AddComponent<EnemyColliders>();
            enemy.maxHealth = 100;
            enemy.freezeLength = 1;
            block = new GameObject("IceBlock").AddComponent<IceBlock>();
            block._meltTimerMax = 1;
            enemy._iceBlock = block;
        });
        EngineLoop.Frame();
        Assert.False(block.iceModelHolder.gameObject.activeSelf);
        enemy.OnHit(enemy.transform.position, 10);
        Assert.Equal(Enemy.State.Frozen, enemy.currentState);
        Assert.Equal(IceBlock.IceBlockState.Frozen, block._currentState);
        Assert.True(block.iceModelHolder.gameObject.activeSelf && block._collider.enabled);
        Assert.Same(block, enemy.leftIceBlock);
    }
}
