// Job "ghosts" from the start: a level played and won with the debug key saves the run as its personal
// ghost (the recorder on the level scene's player start), the next play moves the ghost actor along it;
// the player's shots and discards reach the recorder from MechController.
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class GhostStartTests : EngineTest
{
    /// <summary>
    /// Starts the level, waits up to 600 frames for a win action to exist, then lets 60 frames run.
    /// It forces the level timer to the given time and taps F2. It then waits another 60 frames so
    /// the game can act on the win before a caller reads the ghost file.
    /// </summary>
    static void PlayAndWin(float seconds)
    {
        Game.Instance.PlayLevel("LVL_level_1", true);
        // RunUntil returns whether the condition became true in time, so a level that never offers
        // a win fails here rather than at a later assert.
        Assert.True(EngineLoop.RunUntil(() => Game.Instance.winAction != null, 600));
        EngineLoop.Frames(60);
        // The timer takes whole microseconds: 30f becomes 30,000,000 and 40f becomes 40,000,000.
        Game.Instance._currentPlaythrough.OverrideLevelTimerMicroseconds((long)(seconds * 1000000));
        // F2 is held for exactly one frame, so it is seen as a single press.
        InputDriver.Press("F2");
        EngineLoop.Frame();
        InputDriver.Release("F2");
        EngineLoop.Frames(60);
    }

    [Fact]
    public void AWinSavesThePersonalGhostAndTheNextPlayRunsIt()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        PlayAndWin(30f);
        GhostSave save = GhostUtils.LoadGhost(GhostUtils.GhostType.PersonalGhost, "LVL_level_1");
        // The upper bound leaves 0.1 s of slack over the forced 30 s, allowing for rounding
        // between the microsecond timer and the saved float.
        Assert.InRange(save.totalTime, 30f, 30.1f);
        Assert.True(save.frames.Length >= 30);

        PlayAndWin(40f); // slower: the saved ghost stays
        // The stored time must still be the first run's 30 s, because a 40 s run is slower.
        Assert.Equal(save.totalTime, GhostUtils.LoadGhost(GhostUtils.GhostType.PersonalGhost, "LVL_level_1").totalTime);

        GameData.TryGetLevelData("LVL_level_1").personalGhostEnabled = false;
        Game.Instance.PlayCurrentLevel();
        Assert.True(EngineLoop.RunUntil(() => Game.Instance.winAction != null, 600));
        // With the level's switch off, the playback component exists but never initialises.
        Assert.False(Object.FindObjectOfType<GhostPlayback>().m_init);

        GameData.TryGetLevelData("LVL_level_1").personalGhostEnabled = true;
        Game.Instance.PlayCurrentLevel();
        // The null-conditional makes the wait read false while no GhostPlayback is in the scene
        // yet, instead of throwing.
        Assert.True(EngineLoop.RunUntil(() => Object.FindObjectOfType<GhostPlayback>()?.m_init == true, 600));
        GhostPlayback playback = Object.FindObjectOfType<GhostPlayback>();
        Assert.Equal(GhostPlayback.GhostActorState.Playing, playback.m_ghostActorState);
        Assert.True(playback.m_ghostActor.gameObject.activeSelf);
        // The ghost must also reach its end within 600 frames, not just start.
        Assert.True(EngineLoop.RunUntil(() => playback.m_ghostActorState == GhostPlayback.GhostActorState.Done, 600));
    }

    [Fact]
    public void ShotsAndDiscardsAreRecorded()
    {
        // Instantiate works on a copy, so setting the discard ability below leaves the loaded card
        // asset untouched.
        PlayerCardData card = Object.Instantiate(Resources.Load<PlayerCardData>("Cards/CARD_PISTOL"));
        card.discardAbility = PlayerCardData.DiscardAbility.Kickback;
        MechController mech = null;
        EngineLoop.Build(() =>
        {
            StartingDeck starting = new GameObject("StartingDeck").AddComponent<StartingDeck>();
            starting.cardDatasToGive = new[] { card, card, card, card };
            starting.defaultCardData = card;
            new GameObject("SfxPool").AddComponent<SfxPoolManager>();
            GameObject player = new GameObject("Player");
            mech = player.AddComponent<MechController>();
            mech.drifter = player.AddComponent<FirstPersonDrifter>();
            mech.playerCamera = new GameObject("PlayerCamera").AddComponent<PlayerCamera>();
            mech.playerCamera.transform.SetParent(player.transform, false);
            mech.muzzleFlashController = player.AddComponent<MuzzleFlashController>();
            // ~0 sets every bit, so weapon rays can hit every layer.
            mech.weaponLayerMask = ~0;
            mech.forcefieldLayerMask = 69;
            player.AddComponent<GhostRecorder>();
            GameObject enemy = new GameObject("Enemy");
            // The enemy's box has the default unit size, so its near face is at z = 10 - 0.5 =
            // 9.5, the hit position checked below.
            enemy.transform.position = new Vector3(0, 0, 10);
            enemy.AddComponent<BoxCollider>();
            enemy.AddComponent<BaseDamageable>().maxHealth = 100;
        });
        EngineLoop.Frames(120);
        // Left button, then right button, each held one frame with three frames between. The
        // asserts below expect a shot first, then a discard.
        foreach (string button in new[] { "<Mouse>/leftButton", "<Mouse>/rightButton" })
        {
            InputDriver.Press(button);
            EngineLoop.Frame();
            InputDriver.Release(button);
            EngineLoop.Frames(3);
        }
        GhostRecorder recorder = mech.GetComponent<GhostRecorder>();
        // Only frames that carry a trigger are kept, in recording order; unused null slots are
        // skipped.
        GhostFrame[] frames = System.Array.FindAll(recorder.m_recordingFrames, f => f != null && f.triggerEvent != 0);
        Assert.Equal(2, frames.Length);
        // A trigger code is the base type plus a subtype; here FiredType plus the single-shot
        // bullet type.
        Assert.Equal((int)GhostFrame.GhostFrameTriggerType.FiredType + (int)GhostBullet.GhostBulletType.SingleShot, frames[0].triggerEvent);
        Assert.Equal(1, frames[0].bulletId);
        Assert.Equal(9.5f, ((Vector3)frames[0].bulletHitPos).z, 2);
        Assert.Equal((int)GhostFrame.GhostFrameTriggerType.DiscardType + (int)PlayerCardData.DiscardAbility.Kickback, frames[1].triggerEvent);
    }
}
