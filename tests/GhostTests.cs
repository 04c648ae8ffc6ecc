// Job "ghosts": the recorder on a moving player saves a new best as the level's personal ghost; the next play moves a ghost actor along it.
using System.IO;
using UnityEngine;
using Xunit;

public class GhostTests : EngineTest
{
    /// <summary>
    /// Each test starts with the Game singleton's quitting flag cleared.
    /// </summary>
    public GhostTests()
    {
        Singleton<Game>.applicationIsQuitting = false;
    }

    // The player walks +x for one second while the recorder on it samples it.
    static GhostRecorder RecordRun(int frames)
    {
        GameObject player = new GameObject("Player");
        GhostRecorder recorder = player.AddComponent<GhostRecorder>();
        // Each frame moves the player 0.1 along x, so 60 frames end at x = 6.0, the upper end of
        // the range checked in the first test.
        for (int i = 0; i < frames; i++)
        {
            player.transform.position += new Vector3(0.1f, 0f, 0f);
            EngineLoop.Frame();
        }
        return recorder;
    }

    /// <summary>
    /// Builds a level "L1" with the given ghost switch and makes it the current level of a new
    /// Game. It then builds, in one step, the playback lord and a personal-ghost playback with its
    /// actor and bullet template.
    /// </summary>
    static GhostPlayback BuildPlayback(bool personalGhostEnabled)
    {
        LevelData level = ScriptableObject.CreateInstance<LevelData>();
        level.levelID = "L1";
        level.personalGhostEnabled = personalGhostEnabled;
        new GameObject("Game").AddComponent<Game>().OverrideCurrentLevel(level);
        GhostPlayback playback = null;
        EngineLoop.Build(() =>
        {
            new GameObject("GhostLord").AddComponent<GhostPlaybackLord>();
            playback = new GameObject("PersonalGhost").AddComponent<GhostPlayback>();
            playback.ghostType = GhostUtils.GhostType.PersonalGhost;
            playback.m_ghostActor = new GameObject("GhostActor").AddComponent<GhostActor>();
            playback.m_cloneBullet = new GameObject("GhostBullet").AddComponent<GhostBullet>();
            // The bullet template is inactive, so the rocket test picks out the live bullet as any
            // GhostBullet other than this one.
            playback.m_cloneBullet.m_lifeTime = 0.5f;
            playback.m_cloneBullet.gameObject.SetActive(false);
        });
        return playback;
    }

    [Fact]
    public void ANewBestIsSavedAndPlayedBackNextTime()
    {
        GhostRecorder recorder = RecordRun(60);
        Assert.Same(recorder, RM.ghostRecorder);
        // 60 moved frames leave about 30 samples, roughly one every two frames.
        Assert.InRange(recorder.m_recordingIndex, 29, 31);
        // The first save for a level succeeds.
        Assert.True(recorder.SaveLevel("L1", 1f));
        Object.Destroy(recorder.gameObject);

        GhostPlayback playback = BuildPlayback(true);
        // One frame is enough for the playback to register with the lord and start its actor.
        EngineLoop.Frame();
        Assert.Contains(playback, GhostPlaybackLord.i.ghostPlaybacks);
        Assert.Equal(GhostPlayback.GhostActorState.Playing, playback.m_ghostActorState);
        Vector3 start = playback.m_ghostActor.transform.position;
        EngineLoop.Frames(30);
        // 30 frames into playback the actor has moved more than 2 units along +x.
        Assert.True(playback.m_ghostActor.transform.position.x > start.x + 2f);
        EngineLoop.Frames(40);
        // By 70 frames the 60-frame run is over: the actor is hidden and rests near the run's end,
        // between 5.5 and the 6.0 reached.
        Assert.Equal(GhostPlayback.GhostActorState.Done, playback.m_ghostActorState);
        Assert.False(playback.m_ghostActor.gameObject.activeSelf);
        Assert.InRange(playback.m_ghostActor.transform.position.x, 5.5f, 6.01f);
    }

    [Fact]
    public void OnlyAFasterTimeReplacesTheSavedGhost()
    {
        GhostRecorder recorder = RecordRun(20);
        Assert.True(recorder.SaveLevel("L1", 2f));
        // 3 s is slower than the saved 2 s, so SaveLevel returns false and the file keeps 2 s.
        Assert.False(recorder.SaveLevel("L1", 3f));
        Assert.Equal(2f, GhostUtils.LoadGhost(GhostUtils.GhostType.PersonalGhost, "L1").totalTime);
        // 1.5 s beats 2 s and replaces it.
        Assert.True(recorder.SaveLevel("L1", 1.5f));
        Assert.Equal(1.5f, GhostUtils.LoadGhost(GhostUtils.GhostType.PersonalGhost, "L1").totalTime);
    }

    [Fact]
    public void TheGhostFileKeepsEveryFrameAndTriggerInTimeOrder()
    {
        GhostRecorder recorder = RecordRun(10);
        recorder.SaveTrigger(GhostFrame.GhostFrameTriggerType.Jump);
        recorder.SaveTrigger(GhostFrame.GhostFrameTriggerType.FiredType, 7, new Vector3(1f, 2f, 3f));
        // Six frames after the triggers separate them from the final samples.
        EngineLoop.Frames(6);
        recorder.SaveLevel("L1", 1f);
        // A level with no saved ghost loads as null.
        Assert.Null(GhostUtils.LoadGhost(GhostUtils.GhostType.PersonalGhost, "L2"));

        GhostSave save = GhostUtils.LoadGhost(GhostUtils.GhostType.PersonalGhost, "L1");
        // The file holds exactly as many frames as the recorder's index counts, triggers included.
        Assert.Equal(recorder.m_recordingIndex, save.frames.Length);
        Assert.Equal("L1", save.levelName);
        for (int i = 1; i < save.frames.Length; i++)
            Assert.True(save.frames[i - 1].CompareTo(save.frames[i]) < 0);
        // Any frame sorts after null.
        Assert.Equal(1, save.frames[0].CompareTo(null));
        GhostFrame shot = System.Array.Find(save.frames, f => f.bulletId == 7);
        Assert.Equal((int)GhostFrame.GhostFrameTriggerType.FiredType, shot.triggerEvent);
        Assert.Equal(new Vector3(1f, 2f, 3f), (Vector3)shot.bulletHitPos);
        GhostFrame jump = System.Array.Find(save.frames, f => f.triggerEvent == (int)GhostFrame.GhostFrameTriggerType.Jump);
        // The jump was saved before the shot, so it orders first.
        Assert.True(jump.CompareTo(shot) < 0);
        Assert.True(new GhostTrigger { time = 1f }.CompareTo(new GhostTrigger { time = 2f }) < 0);
    }

    [Fact]
    public void ARecordedRocketFliesToItsHitAndExplodes()
    {
        GhostRecorder recorder = RecordRun(10);
        // The rocket's code is FiredType plus the Rocket bullet type, with bullet id 1 and its hit
        // at z = 30.
        recorder.SaveTrigger(GhostFrame.GhostFrameTriggerType.FiredType + (int)GhostBullet.GhostBulletType.Rocket, 1, new Vector3(0f, 0f, 30f));
        EngineLoop.Frames(10);
        recorder.SaveLevel("L1", 1f);
        Object.Destroy(recorder.gameObject);

        GhostPlayback playback = BuildPlayback(true);
        EngineLoop.Frames(12);
        GhostBullet rocket = System.Array.Find(Object.FindObjectsOfType<GhostBullet>(), b => b != playback.m_cloneBullet);
        Assert.NotNull(rocket);
        Assert.Equal(GhostBullet.GhostBulletType.Rocket, rocket.m_bulletType);
        EngineLoop.Frames(15);
        // After 27 frames of playback the rocket sits exactly on its recorded hit point with its
        // explosion shown.
        Assert.Equal(new Vector3(0f, 0f, 30f), rocket.transform.position);
        Assert.True(rocket.explosion.activeSelf);
        EngineLoop.Frames(20);
        // A destroyed Unity object converts to false, so this checks the rocket was destroyed.
        Assert.False(rocket);
    }

    [Fact]
    public void APersonalGhostTurnedOffDoesNotPlay()
    {
        // A ghost is saved, so only the level's switch keeps it from playing.
        RecordRun(20).SaveLevel("L1", 1f);
        GhostPlayback playback = BuildPlayback(false);
        EngineLoop.Frames(5);
        Assert.False(playback.m_init);
        Assert.False(playback.m_ghostActor.gameObject.activeSelf);
    }
}
