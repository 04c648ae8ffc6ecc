// Job "ghosts", the actors: a character's shipped run (Resources/Ghosts/Actor/2001) played by its ghost actor,
// with the card it discards, its shot, the jumps of the level and a hint's orb.
using UnityEngine;
using Xunit;

public class GhostActorTests : EngineTest
{
    /// <summary>
    /// Both flags are static and would otherwise carry over between tests, so each test sets them
    /// again: the quitting flag is cleared and hints are not held back until activated.
    /// </summary>
    public GhostActorTests()
    {
        Singleton<Game>.applicationIsQuitting = false;
        GhostHintVFX.hideHintsUntilActivated = false;
    }

    // The level's lord and the actor's playback, with the card and bullet it clones held inactive under it.
    static GhostPlayback ActorRun<T>() where T : GhostActor
    {
        GhostPlayback playback = null;
        EngineLoop.Build(() =>
        {
            new GameObject("GhostLord").AddComponent<GhostPlaybackLord>();
            playback = new GameObject("GreenRun").AddComponent<GhostPlayback>();
            playback.ghostType = GhostUtils.GhostType.Actor;
            playback.saveId = 2001;
            playback.runningStart = true;
            playback.FORCESHOW = true;
            playback.m_ghostActor = new GameObject("Actor").AddComponent<T>();
            playback.m_cloneBullet = new GameObject("Bullet").AddComponent<GhostBullet>();
            playback.m_cloneBullet.gameObject.SetActive(false);
            GhostCard card = new GameObject("Card").AddComponent<GhostCard>();
            // A half-second life keeps the discarded card's fade short enough to start and finish
            // within the first test's 85 frames.
            card.m_maxLife = 0.5f;
            // The held card is parented under the playback. The first test then picks out the
            // discarded card as the one with no parent. The time-range test counts this held card
            // as the only card.
            card.transform.SetParent(playback.transform);
            card.gameObject.SetActive(false);
        });
        return playback;
    }

    [Fact]
    public void AnActorGhostTurnsAlongItsRunDiscardsAFadingCardAndShoots()
    {
        GhostPlayback run = ActorRun<Green_GhostActor>();
        Green_GhostActor green = (Green_GhostActor)run.m_ghostActor;
        EngineLoop.Frames(45);
        Assert.True(green.halo.activeSelf);
        Assert.InRange(green.m_actualAngle, -1f, 1f);
        GhostCard card = System.Array.Find(Object.FindObjectsOfType<GhostCard>(), c => c.transform.parent == null);
        Assert.NotNull(card);
        Assert.True(card.m_currentLife < card.m_maxLife);
        Assert.True(green.m_shooter);
        EngineLoop.Frames(40);
        // Between the two checks the actor's angle goes from about 0 to about 90 degrees, a
        // quarter turn along the run.
        Assert.InRange(green.m_actualAngle, 80f, 91f);
        // Unity's bool conversion is false for a destroyed object: the card's 0.5 s life has run
        // out and it is gone.
        Assert.False(card);
        EngineLoop.Frames(40);
        Assert.Equal(GhostPlayback.GhostActorState.Done, run.m_ghostActorState);
    }

    [Fact]
    public void ATimeRangePlaysOnlyThatPartOfTheRun()
    {
        GhostPlayback run = ActorRun<GhostActor>();
        // Only the run between 1 s and 1.5 s plays, so one frame later the actor is expected at
        // (0, 0, 6) rather than at the run's start.
        run.timeRange = new Vector2(1f, 1.5f);
        EngineLoop.Frame();
        Assert.Equal(new Vector3(0f, 0f, 6f), run.m_ghostActor.transform.position);
        // At about 60 frames a second, 32 frames cover the half-second range, which ends with the
        // actor near x = 3.
        EngineLoop.Frames(32);
        Assert.Equal(GhostPlayback.GhostActorState.Done, run.m_ghostActorState);
        Assert.InRange(run.m_ghostActor.transform.position.x, 2.9f, 3.01f);
        // The discard and the shot lie before the range: neither plays.
        Assert.Single(Object.FindObjectsOfType<GhostCard>(true));
        Assert.False(run.m_ghostActor.m_shooter);
    }

    [Fact]
    public void MikeyStandsOnTheAverageOfItsLastFrames()
    {
        GhostPlayback run = ActorRun<Mikey_GhostActor>();
        EngineLoop.Frames(10);
        Mikey_GhostActor mikey = (Mikey_GhostActor)run.m_ghostActor;
        // Mikey's z must fall below frame 0's while equal to the mean of all three: for z values
        // 0.3, 0.2 and 0.1 it stands at 0.2, short of 0.3.
        float lastZ = mikey.m_skipFrames[0].pos.z;
        Assert.True(mikey.transform.position.z < lastZ);
        Assert.Equal((mikey.m_skipFrames[0].pos.z + mikey.m_skipFrames[1].pos.z + mikey.m_skipFrames[2].pos.z) / 3f, mikey.transform.position.z, 3);
    }

    [Fact]
    public void AGhostReachingAJumpArcsToItsEndAndRunsOnIntoARegion()
    {
        GhostPlayback run = ActorRun<GhostActor>();
        GhostJump jump = null;
        OnRegion landing = null;
        EngineLoop.Build(() =>
        {
            landing = new GameObject("Landing").AddComponent<OnRegion>();
            landing.transform.position = new Vector3(5f, 0f, 6f);
            landing.ghostPlayback = run;
            landing.objectsToEnable = new[] { new GameObject("Door") };
            landing.objectsToEnable[0].SetActive(false);
            jump = new GameObject("Jump").AddComponent<GhostJump>();
            jump.start = new GameObject("Start").transform;
            jump.start.position = new Vector3(0f, 0f, 2f);
            jump.end = new GameObject("End").transform;
            jump.end.position = new Vector3(3f, 0f, 6f);
            // The jump goes from (0, 0, 2) to (3, 0, 6) with a 2-unit height. Six frames after it
            // starts, the actor is expected above y = 1.5, near the top of the arc.
            jump.jumpHeight = 2f;
            jump.jumpSpeedMult = 1f;
        });
        EngineLoop.Frames(25);
        Assert.True(jump.m_active);
        // While the jump carries the actor, the run's own playback stands paused; it resumes after
        // landing with its time past 1.45 s.
        Assert.True(run.m_playbackPaused);
        EngineLoop.Frames(6);
        Assert.True(run.m_ghostActor.transform.position.y > 1.5f);
        EngineLoop.Frames(20);
        Assert.False(jump.m_active);
        Assert.False(run.m_playbackPaused);
        Assert.True(run.m_playbackTime > 1.45f);
        Assert.True(run.m_ghostActor.transform.position.x > 3f);
        // The actor is past the jump end at x = 3 but short of the region at x = 5; 15 more frames
        // bring it into the region, which enables the door.
        Assert.False(landing.objectsToEnable[0].activeSelf);
        EngineLoop.Frames(15);
        Assert.True(landing.objectsToEnable[0].activeSelf);
    }

    [Fact]
    public void AHintsOrbFadesInWhileItsGhostRuns()
    {
        GhostPlayback run = ActorRun<GhostActor>();
        GhostHintVFX orb = null;
        EngineLoop.Build(() =>
        {
            orb = new GameObject("Orb").AddComponent<GhostHintVFX>();
            orb.transform.SetParent(run.m_ghostActor.transform);
            orb.holder = run.m_ghostActor.transform;
            orb._distForTeleport = 5f;
            // The renderer sits on the orb itself so the opacity written to it can be read back
            // through a property block below.
            orb.hintOrbRenderers = new Renderer[] { orb.gameObject.AddComponent<MeshRenderer>() };
        });
        EngineLoop.Frames(20);
        Assert.Equal(1f, orb._visibleAmount);
        Assert.Equal(Vector3.one, orb.eyeScalerTransform.localScale);
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        orb.hintOrbRenderers[0].GetPropertyBlock(block);
        Assert.Equal(1f, block.GetFloat("_Opacity"));
        // The orb's spring trails the running ghost.
        Assert.InRange(Vector3.Distance(orb.suspensionTransform.position, run.m_ghostActor.transform.position), 0.1f, 3f);
    }
}
