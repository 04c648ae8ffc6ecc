// Job "environment and effects": EnvironmentFX runs its event schedule on the level's directional
// light and sounds once the game has loaded, and stops and restarts it with the pause.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own scene through EngineLoop.Build, reading the built objects back through
/// locals captured by the callback, and then drives it frame by frame.
/// </summary>
public class EnvironmentTests : EngineTest
{
    /// <summary>
    /// The base constructor has already reset the engine and the game statics; this adds the
    /// GameEvents state that EnvironmentFX listens to.
    /// </summary>
    public EnvironmentTests()
    {
        // GameEvents is static: each test starts before the game's first load, with no listener left.
        GameEvents._loadedOnce = false;
        // A field-like event is stored in a private static field of the same name, hence
        // NonPublic; setting it to null drops every subscriber.
        typeof(GameEvents).GetField(nameof(GameEvents.OnGameLoadedInitially), BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    /// <summary>
    /// The audio ID is the event ID plus "_SFX", so Event("LIGHTNING") plays "LIGHTNING_SFX", the
    /// name the first test looks up. The curve runs 1, 3, 1 over 0.5 s; the tests expect it to
    /// scale the starting intensity, so a start of 2 peaks at 6.
    /// </summary>
    static EnvironmentFXEvent Event(string id)
    {
        var fxEvent = ScriptableObject.CreateInstance<EnvironmentFXEvent>();
        fxEvent.eventID = id;
        fxEvent.audioID = id + "_SFX";
        fxEvent.directionalLightAnimation = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.5f, 3f), new Keyframe(1f, 1f));
        fxEvent.directionalLightAnimationDuration = 0.5f;
        return fxEvent;
    }

    // As a level's scene holds them: the player, the time manager and the EnvironmentFX with its light.
    static EnvironmentFX BuildLevel(params EnvironmentFXEvent[] events)
    {
        // fx is assigned inside the Build callback, so it is declared outside it to be returned.
        EnvironmentFX fx = null;
        EngineLoop.Build(() =>
        {
            new GameObject("Player").AddComponent<Player>();
            new GameObject("TimeManager").AddComponent<TimeManager>();
            fx = new GameObject("EnvironmentFX").AddComponent<EnvironmentFX>();
            fx.directionalLight = new GameObject("Sun").AddComponent<Light>();
            // The light and its recorded starting intensity match, so 2 is the resting value the
            // tests compare against.
            fx.directionalLight.intensity = fx.directionalLightStartingIntensity = 2f;
            var schedule = ScriptableObject.CreateInstance<EnvironmentFXEventSchedule>();
            schedule.fxEvents = events;
            // Both ends of the range are 3, so every gap drawn from it between scheduled events is
            // 3 s.
            schedule.timeBetweenEventRange = new Vector2(3f, 3f);
            fx.eventSchedules = new[] { schedule };
            // The same events double as one-shots, so PlayEvent can find them by ID.
            fx.fxEventOneShots = events;
        });
        return fx;
    }

    [Fact]
    public void OnceTheGameLoadsTheScheduleAnimatesTheLightAndPlaysTheEventSound()
    {
        Boot.Start();
        EnvironmentFX fx = BuildLevel(Event("LIGHTNING"));
        // Boot runs before the level is built, and this waits up to 300 frames for the game to
        // report it has initialized.
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        var intensities = new List<float>();
        for (int i = 0; i < 300; i++) { EngineLoop.Frame(); intensities.Add(fx.directionalLight.intensity); }

        // The curve's peak (3x the starting intensity), then back to the start.
        Assert.Equal(6f, intensities.Max(), 1);
        // Searching only from the peak onward requires the return to 2 to come after the flash,
        // not to be the value from before it started.
        Assert.Contains(intensities.Skip(intensities.IndexOf(intensities.Max())), i => Mathf.Abs(i - 2f) < 0.01f);
        var sounds = ClockStone.AudioController.GetPlayingAudioObjects("LIGHTNING_SFX");
        Assert.NotEmpty(sounds);
        // Each playing sound has the player's transform as its parent.
        Assert.All(sounds, sound => Assert.Same(Player.instance.transform, sound.transform.parent));
    }

    [Fact]
    public void ThePauseStopsTheScheduleAndTheUnpauseStartsItAgain()
    {
        EnvironmentFX fx = BuildLevel(Event("A"), Event("B"));
        EngineLoop.Frame();
        // No Boot runs here, so the test raises the loaded event itself.
        GameEvents.GameLoaded();
        // The pause comes before any frame passes after the load, so no event can have started:
        // the light stays at 2 and nothing plays.
        PauseGame.SetPaused(true);
        EngineLoop.Frames(300);
        Assert.Equal(2f, fx.directionalLight.intensity);
        Assert.Empty(ClockStone.AudioController.GetPlayingAudioObjects());

        PauseGame.SetPaused(false);
        EngineLoop.Frames(300);
        Assert.NotEmpty(ClockStone.AudioController.GetPlayingAudioObjects());
        // Object.Destroy takes effect at the end of the frame, hence the extra frame.
        Object.Destroy(fx.gameObject);
        EngineLoop.Frame();
    }

    [Fact]
    public void AScheduleNeverRepeatsItsLastEventAndAOneShotPlaysByID()
    {
        EnvironmentFXEvent a = Event("A"), b = Event("B"), c = Event("C");
        var schedule = ScriptableObject.CreateInstance<EnvironmentFXEventSchedule>();
        schedule.fxEvents = new[] { a, b, c };
        EnvironmentFXEvent last = schedule.GetNextEvent();
        // Over 20 draws, no draw returns the same event as the draw before it.
        for (int i = 0; i < 20; i++) { EnvironmentFXEvent next = schedule.GetNextEvent(); Assert.NotSame(last, next); last = next; }
        schedule.fxEvents = new[] { a };
        // With only one event, and the last index pointing at it, the schedule still returns it
        // rather than returning nothing.
        schedule._lastIndex = 0;
        Assert.Same(a, schedule.GetNextEvent());

        EnvironmentFX fx = BuildLevel(a, b);
        // The game never loads in this test, so the single playing sound must be the one-shot's.
        fx.PlayEvent("B");
        EngineLoop.Frames(2);
        Assert.Equal("B_SFX", ClockStone.AudioController.GetPlayingAudioObjects().Single().audioID);
    }

    // A portal trigger of the level: the player walking in fades the screen to its color, moves the
    // player to the teleport point in the other environment (cursed if the portal says so) and fades back.
    [Fact]
    public void APortalTriggerFadesTeleportsToTheOtherEnvironmentAndFadesBack()
    {
        GameObject here = null, there = null, player = null;
        UIScreenFader fader = null;
        EngineLoop.Build(() =>
        {
            here = new GameObject("EnvironmentA");
            there = new GameObject("EnvironmentB");
            var exit = new GameObject("PortalExit");
            // The exit is parented without keeping its world position, then placed at (50, 0, 0)
            // in world space; the portal finds it by its ID under environment index 1.
            exit.transform.SetParent(there.transform, false);
            exit.transform.position = new Vector3(50f, 0f, 0f);
            // Index 0 is here and index 1 is there, matching the portal's environmentIndex of 1.
            new GameObject("GameController").AddComponent<GameController>().environments = new[] { here, there };
            fader = new GameObject("ScreenFader").AddComponent<UIScreenFader>();
            // The fader's renderer, read later as _r, is enabled during the fade and disabled once
            // it ends.
            new GameObject("Quad").AddComponent<MeshRenderer>().transform.SetParent(fader.transform, false);
            new GameObject("CameraFadeManager").AddComponent<CameraFadeManager>().screenFader = fader;
            var portal = new GameObject("Portal").AddComponent<EnvironmentPortalTrigger>();
            portal.transform.position = new Vector3(0f, 0f, 5f);
            portal.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            portal.data = new EnvironmentPortal.EnvironmentPortalData { environmentIndex = 1, teleportID = "PortalExit", curseOnTeleport = true };
            portal.screenFadeColor = Color.red;
            portal.screenFadeDurationIn = portal.screenFadeDurationOut = 0.5f;
            player = new GameObject("Player");
            player.AddComponent<Player>();
            player.AddComponent<PlayerCharacter>();
            player.AddComponent<BoxCollider>();
            player.AddComponent<Rigidbody>();
        });
        EngineLoop.Frames(2);
        // The player is moved into the portal's trigger at (0, 0, 5).
        player.transform.position = new Vector3(0f, 0f, 5f);
        EngineLoop.Frames(15);
        // Partway through the 0.5 s fade-in, opacity is between its ends, and the environments
        // have not switched yet.
        Assert.InRange(CameraFadeManager.instance.opacity, 0.1f, 0.9f);
        Assert.True(here.activeSelf);

        // Once the fade-in has run its course, the switch, the teleport and the curse have all
        // happened.
        EngineLoop.Frames(20);
        Assert.False(here.activeSelf);
        Assert.True(there.activeSelf);
        Assert.Equal(new Vector3(50f, 0f, 0f), player.transform.position);
        Assert.Contains(Player.CurseType.Ant, Player.instance.curses);
        Assert.True(fader._r.enabled);

        // After the fade-out, opacity is back to 0 and the renderer is off.
        EngineLoop.Frames(40);
        Assert.Equal(0f, CameraFadeManager.instance.opacity);
        Assert.False(fader._r.enabled);
    }

    // Particle culling: the effect plays while its sphere is in the main camera's view and pauses when
    // the camera turns away.
    [Fact]
    public void ParticlesPauseOutOfTheCamerasViewAndPlayAgainInIt()
    {
        Camera camera = null;
        ParticleSystem particles = null;
        EngineLoop.Build(() =>
        {
            // The MainCamera tag is what lets Camera.main find this camera. It sits at the origin
            // facing +Z, so the effect 10 ahead starts in view.
            camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            var go = new GameObject("Waterfall FX");
            go.transform.position = new Vector3(0f, 0f, 10f);
            particles = go.AddComponent<ParticleSystem>();
            ParticleCulling culling = go.AddComponent<ParticleCulling>();
            culling.target = particles;
            culling.cullRadius = 2f;
            culling.cullDistance = 50f;
            // The camera is found at run time (Camera.main): the scene holds none.
            culling.m_MainCamera = null;
        });
        EngineLoop.Frame();
        Assert.True(particles.isPlaying);

        // A 180° yaw faces −Z, turning the camera away from the effect.
        camera.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        EngineLoop.Frame();
        Assert.True(particles.isPaused);
        // At 30° of yaw the sphere of radius 2, 10 ahead, is back in view.
        camera.transform.rotation = Quaternion.Euler(0f, 30f, 0f);
        EngineLoop.Frame();
        Assert.True(particles.isPlaying);
    }

    // The dialogue screen's letterbox: the bars slide out while the fast-forward overlay shows and
    // come back when it hides.
    [Fact]
    public void TheDialogueLetterboxSlidesOutWithTheFastForwardOverlayAndBack()
    {
        UIPillarBox box = null;
        GameObject overlay = null;
        EngineLoop.Build(() =>
        {
            MenuScreenDialogue screen = new GameObject("Dialogue").AddComponent<MenuScreenDialogue>();
            box = new GameObject("PillarBox").AddComponent<UIPillarBox>();
            box.inCurve = AnimationCurve.Linear(0f, 1f, 0.5f, 0f);
            box.outCurve = AnimationCurve.Linear(0f, 0f, 0.5f, 1f);
            screen.pillarBox = box;
            overlay = screen.ffOverlay = new GameObject("FastForwardOverlay");
            // The overlay starts hidden, so the bars begin at their in positions: −400 at the top
            // and 400 at the bottom.
            overlay.SetActive(false);
        });
        EngineLoop.Frames(40);
        Assert.Equal(new Vector2(0f, -400f), box.topSideLetterBox.anchoredPosition);
        Assert.Equal(new Vector2(0f, 400f), box.bottomSideLetterBox.anchoredPosition);

        overlay.SetActive(true);
        EngineLoop.Frames(40);
        // With the overlay shown the bars slide out, and the top one reaches −800.
        Assert.True(box.HasFadedOut());
        Assert.Equal(new Vector2(0f, -800f), box.topSideLetterBox.anchoredPosition);

        overlay.SetActive(false);
        EngineLoop.Frames(40);
        Assert.False(box.HasFadedOut());
        Assert.Equal(new Vector2(0f, 400f), box.bottomSideLetterBox.anchoredPosition);
    }

    // UI motion: a swaying panel is pushed off its rest position while its source turns and springs
    // back when it stops.
    [Fact]
    public void ASwayFollowsItsSourcesTurnAndSettles()
    {
        UISway sway = null;
        Transform source = null;
        EngineLoop.Build(() =>
        {
            source = new GameObject("CameraPivot").transform;
            sway = new GameObject("Panel").AddComponent<UISway>();
            // (10, 20) is the rest position the sway is pushed off and springs back to.
            sway.transform.localPosition = new Vector3(10f, 20f, 0f);
            sway.rotationSourceX = source;
        });
        EngineLoop.Frame();
        // Only the X source is set, and it turns about Z by 3° per frame, up to 27°. This moves
        // the panel's y down while x stays at 10.
        for (int i = 0; i < 10; i++) { source.localEulerAngles = new Vector3(0f, 0f, 3f * i); EngineLoop.Frame(); }
        Assert.True(sway.transform.localPosition.y < 20f);
        Assert.Equal(10f, sway.transform.localPosition.x, 3);

        // With the source still for 120 frames, y settles back to 20.
        EngineLoop.Frames(120);
        Assert.Equal(20f, sway.transform.localPosition.y, 2);
    }
}
