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
}
