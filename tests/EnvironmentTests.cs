// Job "environment and effects": EnvironmentFX runs its event schedule on the level's directional
// light and sounds once the game has loaded, and stops and restarts it with the pause.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EnvironmentTests : EngineTest
{
    public EnvironmentTests()
    {
        // GameEvents is static: each test starts before the game's first load, with no listener left.
        GameEvents._loadedOnce = false;
        typeof(GameEvents).GetField(nameof(GameEvents.OnGameLoadedInitially), BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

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
        EnvironmentFX fx = null;
        EngineLoop.Build(() =>
        {
            new GameObject("Player").AddComponent<Player>();
            new GameObject("TimeManager").AddComponent<TimeManager>();
            fx = new GameObject("EnvironmentFX").AddComponent<EnvironmentFX>();
            fx.directionalLight = new GameObject("Sun").AddComponent<Light>();
            fx.directionalLight.intensity = fx.directionalLightStartingIntensity = 2f;
            var schedule = ScriptableObject.CreateInstance<EnvironmentFXEventSchedule>();
            schedule.fxEvents = events;
            schedule.timeBetweenEventRange = new Vector2(3f, 3f);
            fx.eventSchedules = new[] { schedule };
            fx.fxEventOneShots = events;
        });
        return fx;
    }

    [Fact]
    public void OnceTheGameLoadsTheScheduleAnimatesTheLightAndPlaysTheEventSound()
    {
        Boot.Start();
        EnvironmentFX fx = BuildLevel(Event("LIGHTNING"));
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        var intensities = new List<float>();
        for (int i = 0; i < 300; i++) { EngineLoop.Frame(); intensities.Add(fx.directionalLight.intensity); }

        // The curve's peak (3x the starting intensity), then back to the start.
        Assert.Equal(6f, intensities.Max(), 1);
        Assert.Contains(intensities.Skip(intensities.IndexOf(intensities.Max())), i => Mathf.Abs(i - 2f) < 0.01f);
        var sounds = ClockStone.AudioController.GetPlayingAudioObjects("LIGHTNING_SFX");
        Assert.NotEmpty(sounds);
        Assert.All(sounds, sound => Assert.Same(Player.instance.transform, sound.transform.parent));
    }

    [Fact]
    public void ThePauseStopsTheScheduleAndTheUnpauseStartsItAgain()
    {
        EnvironmentFX fx = BuildLevel(Event("A"), Event("B"));
        EngineLoop.Frame();
        GameEvents.GameLoaded();
        PauseGame.SetPaused(true);
        EngineLoop.Frames(300);
        Assert.Equal(2f, fx.directionalLight.intensity);
        Assert.Empty(ClockStone.AudioController.GetPlayingAudioObjects());

        PauseGame.SetPaused(false);
        EngineLoop.Frames(300);
        Assert.NotEmpty(ClockStone.AudioController.GetPlayingAudioObjects());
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
        for (int i = 0; i < 20; i++) { EnvironmentFXEvent next = schedule.GetNextEvent(); Assert.NotSame(last, next); last = next; }
        schedule.fxEvents = new[] { a };
        schedule._lastIndex = 0;
        Assert.Same(a, schedule.GetNextEvent());

        EnvironmentFX fx = BuildLevel(a, b);
        fx.PlayEvent("B");
        EngineLoop.Frames(2);
        Assert.Equal("B_SFX", ClockStone.AudioController.GetPlayingAudioObjects().Single().audioID);
    }
}
