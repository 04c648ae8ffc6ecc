// Job "ghosts", second part: winning a level saves the personal ghost; shipped hint and actor runs wait for
// their triggers (the hint's origin, a trigger zone, a time or region, the ghost before them) and play.
using UnityEngine;
using Xunit;

public class GhostHintTests : EngineTest
{
    /// <summary>
    /// A fresh Game per test holds a level named LVL_level_1 and an empty playthrough; the win test
    /// loads the personal ghost by that ID.
    /// </summary>
    readonly Game game;

    public GhostHintTests()
    {
        // The flag is static, so it is reset off for each test; the origin test turns it on only
        // after building its level.
        GhostHintOriginVFX.resetWithTimer = false;
        LevelData level = ScriptableObject.CreateInstance<LevelData>();
        level.levelID = "LVL_level_1";
        game = new GameObject("Game").AddComponent<Game>();
        game.OverrideCurrentLevel(level);
        game._currentPlaythrough = new LevelPlaythrough();
    }

    // The player: a collider on a body, carrying the recorder, as the level's player prefab would.
    static GameObject Player(Vector3 at)
    {
        GameObject player = new GameObject("Player");
        player.transform.position = at;
        player.AddComponent<BoxCollider>();
        // A trigger only reports contacts when one side has a Rigidbody, so the body lets the
        // zones below notice the player.
        player.AddComponent<Rigidbody>();
        player.AddComponent<GhostRecorder>();
        return player;
    }

    // A shipped run (Resources/Ghosts/<type>/<saveId>) with its actor, as the level scene holds it.
    static GhostPlayback Playback(GhostUtils.GhostType type, ulong saveId, GhostPlayback.GhostActorTriggerType trigger)
    {
        GhostPlayback playback = new GameObject("Hint").AddComponent<GhostPlayback>();
        playback.ghostType = type;
        playback.saveId = saveId;
        playback.triggerType = trigger;
        playback.m_ghostActor = new GameObject("HintActor").AddComponent<GhostActor>();
        playback.m_ghostActor.m_flashDuration = 0.25f;
        return playback;
    }

    static BoxCollider Zone(string name, Vector3 at)
    {
        BoxCollider zone = new GameObject(name).AddComponent<BoxCollider>();
        zone.transform.position = at;
        // A 4-unit box reaches 2 units each way from its centre, so the player must stand within
        // that to set it off.
        zone.size = new Vector3(4f, 4f, 4f);
        zone.isTrigger = true;
        return zone;
    }

    [Fact]
    public void WinningTheLevelSavesTheRunAsItsPersonalGhost()
    {
        GameObject player = Player(Vector3.zero);
        // Ninety frames at 0.1 units each move the player 9 units; at about 60 frames a second the
        // saved run lasts near 1.5 s.
        for (int i = 0; i < 90; i++)
        {
            player.transform.position += new Vector3(0f, 0f, 0.1f);
            EngineLoop.Frame();
        }
        GoalConditionVictory.SimulateWinning();
        GhostSave save = GhostUtils.LoadGhost(GhostUtils.GhostType.PersonalGhost, "LVL_level_1");
        Assert.InRange(save.totalTime, 1.45f, 1.55f);
        // About 45 saved frames for 90 engine frames means the recorder keeps about one frame in
        // two.
        Assert.InRange(save.frames.Length, 44, 46);
        Assert.True(RM.ghostRecorder.m_dontRecord);
        // A second win of the same run saves nothing more.
        Assert.False(GhostRecorder.OnLevelComplete());
    }

    [Fact]
    public void TheRecorderMarksAJumpAndItsLandingFromThePlayersController()
    {
        BoxCollider ground = new GameObject("Ground").AddComponent<BoxCollider>();
        ground.size = new Vector3(100f, 1f, 100f);
        // The ground's top face lies at y = 0: a box 1 unit high centred at y = -0.5.
        ground.transform.position = new Vector3(0f, -0.5f, 0f);
        GameObject player = new GameObject("Player");
        player.transform.position = new Vector3(0f, 1f, 0f);
        CharacterController controller = player.AddComponent<CharacterController>();
        GhostRecorder recorder = player.AddComponent<GhostRecorder>();
        // On the ground, up for 15 frames, down for 15, on the ground again.
        for (int i = 0; i < 70; i++)
        {
            // Frames 20 to 34 rise 0.1 each and frames 35 to 49 fall as much. That is 30 frames,
            // or about 0.5 s, in the air, which is the gap expected between the Jump and Land
            // marks.
            float up = i >= 20 && i < 35 ? 0.1f : i >= 35 && i < 50 ? -0.1f : 0f;
            controller.Move(new Vector3(0f, up, 0.1f));
            EngineLoop.Frame();
        }
        GhostFrame[] frames = System.Array.FindAll(recorder.m_recordingFrames, f => f != null && f.triggerEvent != 0);
        Assert.Equal(new[] { (int)GhostFrame.GhostFrameTriggerType.Jump, (int)GhostFrame.GhostFrameTriggerType.Land }, System.Array.ConvertAll(frames, f => f.triggerEvent));
        Assert.InRange(frames[1].time - frames[0].time, 0.45f, 0.55f);
        // At the one-in-two pace seen in the win test, recorded frame 15 falls near engine frame
        // 30, mid-jump.
        Assert.False(recorder.m_recordingFrames[15].grounded);
    }

    [Fact]
    public void AHintPlaysWhenThePlayerWakesItsOriginAndAgainAfterItsReset()
    {
        GhostPlayback hint = null;
        GhostHintOriginVFX origin = null;
        EngineLoop.Build(() =>
        {
            hint = Playback(GhostUtils.GhostType.LevelHint, 1001, GhostPlayback.GhostActorTriggerType.Event);
            origin = Zone("HintOrigin", new Vector3(0f, 0f, 10f)).gameObject.AddComponent<GhostHintOriginVFX>();
            origin.ghostplayBack = hint;
            origin.m_resetTimerLength = 0.5f;
        });
        // The flag is turned on after the build, so the origin resets by its 0.5 s timer and can
        // start the hint again.
        GhostHintOriginVFX.resetWithTimer = true;
        GameObject player = Player(Vector3.zero);
        // The origin zone spans z 8 to 12, so a player at the world origin leaves the hint waiting
        // and its actor hidden.
        EngineLoop.Frames(30);
        Assert.Equal(GhostPlayback.GhostActorState.WaitingToTrigger, hint.m_ghostActorState);
        Assert.False(hint.m_ghostActor.gameObject.activeSelf);

        player.transform.position = new Vector3(0f, 0f, 10f);
        EngineLoop.Frames(3);
        Assert.True(origin._activated);
        // Waking the origin first puts the hint in its start-up state with the actor's teleport
        // particles playing; about 20 frames later it plays the run.
        Assert.Equal(GhostPlayback.GhostActorState.PlayingStartUpAnimation, hint.m_ghostActorState);
        Assert.True(hint.m_ghostActor.teleportParticles.isPlaying);
        EngineLoop.Frames(20);
        Assert.Equal(GhostPlayback.GhostActorState.Playing, hint.m_ghostActorState);
        EngineLoop.Frames(60);
        Assert.False(hint.m_ghostActor.gameObject.activeSelf);
        // When the run ends, its actor is hidden again, left near z = 6.
        Assert.InRange(hint.m_ghostActor.transform.position.z, 5.9f, 6.01f);

        // The player still stands in the origin: after its reset time the hint runs again.
        EngineLoop.Frames(40);
        // The player still stands in the origin and wakes it a second time once the reset has
        // passed, which makes two cycles.
        Assert.Equal(2, origin.m_numCycles);
        Assert.True(hint.m_ghostActor.gameObject.activeSelf);
    }

    [Fact]
    public void ATriggerZoneATimeARegionAndTheGhostBeforeStartTheirRuns()
    {
        GhostPlayback byZone = null, byTime = null, byRegion = null, after = null;
        EngineLoop.Build(() =>
        {
            byZone = Playback(GhostUtils.GhostType.LevelHint, 1001, GhostPlayback.GhostActorTriggerType.Event);
            byZone.scaleMult = 2f;
            byZone.m_offsetingPosition = true;
            // editPos and editRot move and turn the whole run, and scaleMult sets the actor's
            // scale to 2, as checked below.
            byZone.editPos = new Vector3(100f, 0f, 0f);
            byZone.editRot = Quaternion.Euler(0f, 90f, 0f);
            // The zone at x = 20 spans 18 to 22, out of reach of the player's start at x = 0.
            Zone("Zone", new Vector3(20f, 0f, 0f)).gameObject.AddComponent<TriggerGhostPlayback>().ghostPlayback = byZone;
            byTime = Playback(GhostUtils.GhostType.LevelHint, 1001, GhostPlayback.GhostActorTriggerType.Time);
            // At about 60 frames a second, 0.5 s is about 30 frames: the run is still waiting at
            // 25 frames and playing by 35.
            byTime.ghostActorTriggerTime = 0.5f;
            byTime.runningStart = true;
            after = Playback(GhostUtils.GhostType.LevelHint, 1001, GhostPlayback.GhostActorTriggerType.Event);
            // The chained run waits while byTime plays and leaves WaitingToTrigger once byTime is
            // Done.
            byTime.succeedingActorPlayback = after;
            byRegion = Playback(GhostUtils.GhostType.LevelHint, 1001, GhostPlayback.GhostActorTriggerType.Region);
            byRegion.ghostActorTriggerRegion = new GameObject("Region").transform;
            byRegion.ghostActorTriggerRegion.position = new Vector3(-20f, 0f, 0f);
            // The region's transform gives its centre and size: a 4-unit box around x = -20, so
            // (-21, 0, 1) lies inside it and the start at x = 0 does not.
            byRegion.ghostActorTriggerRegion.localScale = new Vector3(4f, 4f, 4f);
        });
        GameObject player = Player(Vector3.zero);
        EngineLoop.Frames(25);
        Assert.Equal(GhostPlayback.GhostActorState.WaitingToTrigger, byTime.m_ghostActorState);
        EngineLoop.Frames(10);
        Assert.Equal(GhostPlayback.GhostActorState.Playing, byTime.m_ghostActorState);
        Assert.Equal(GhostPlayback.GhostActorState.WaitingToTrigger, after.m_ghostActorState);
        EngineLoop.Frames(62);
        Assert.Equal(GhostPlayback.GhostActorState.Done, byTime.m_ghostActorState);
        Assert.NotEqual(GhostPlayback.GhostActorState.WaitingToTrigger, after.m_ghostActorState);

        Assert.Equal(GhostPlayback.GhostActorState.WaitingToTrigger, byZone.m_ghostActorState);
        player.transform.position = new Vector3(20f, 0f, 0f);
        EngineLoop.Frames(3);
        Assert.NotEqual(GhostPlayback.GhostActorState.WaitingToTrigger, byZone.m_ghostActorState);
        // Placed by its edit offset: the run (along +z) goes along +x from x = 100, at twice the size.
        EngineLoop.Frames(40);
        Assert.InRange(byZone.m_ghostActor.transform.position.x, 101f, 106.01f);
        Assert.Equal(Vector3.one * 2f, byZone.m_ghostActor.transform.localScale);
        Assert.Equal(GhostPlayback.GhostActorState.WaitingToTrigger, byRegion.m_ghostActorState);
        player.transform.position = new Vector3(-21f, 0f, 1f);
        EngineLoop.Frames(2);
        Assert.NotEqual(GhostPlayback.GhostActorState.WaitingToTrigger, byRegion.m_ghostActorState);
    }

    [Fact]
    public void AHintWithNoShippedRunOrWithInsightOffNeverStarts()
    {
        GhostPlayback missing = null;
        // No run is shipped for save 99. Nothing loads, the playback never initialises, and even
        // its time trigger leaves it waiting.
        EngineLoop.Build(() => missing = Playback(GhostUtils.GhostType.LevelHint, 99, GhostPlayback.GhostActorTriggerType.Time));
        EngineLoop.Frames(10);
        Assert.Null(missing.m_save_loadingCache);
        Assert.False(missing.m_init);
        Assert.Equal(GhostPlayback.GhostActorState.WaitingToTrigger, missing.m_ghostActorState);

        // With insight off for the level, the shipped run 1001 is not loaded either, and its actor
        // stays hidden.
        game.GetCurrentLevel().insightEnabled = false;
        GhostPlayback off = null;
        EngineLoop.Build(() => off = Playback(GhostUtils.GhostType.LevelHint, 1001, GhostPlayback.GhostActorTriggerType.Time));
        EngineLoop.Frames(10);
        Assert.Null(off.m_save_loadingCache);
        Assert.False(off.m_ghostActor.gameObject.activeSelf);
    }
}
