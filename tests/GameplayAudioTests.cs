// Job "music and sound", the level's side: ambient sounds as gameplay audio instances that the
// listener's controller plays at the game's time scale and fades with distance.
using UnityEngine;
using Xunit;

public class GameplayAudioTests : EngineTest
{
    public GameplayAudioTests()
    {
        GameplayAudioManager.s_audioInstances?.Clear();
        GameplayAudioManager.s_audioInstancesList.Clear();
        GameplayAudioManager.s_audioInstancesToRemove.Clear();
        GameplayAudioManager.s_muted = false;
    }

    // As a level's scene holds them: the update manager, the camera's listener with its controller,
    // and an ambience 10 units in front of it with a range of 20.
    static AudioObjectAmbience BuildLevel()
    {
        AudioObjectAmbience ambience = null;
        EngineLoop.Build(() =>
        {
            new GameObject("UpdateManager").AddComponent<UpdateManager>();
            var camera = new GameObject("Camera");
            camera.AddComponent<AudioListener>();
            camera.AddComponent<AudioListenerController>();
            var go = new GameObject("Waterfall");
            go.transform.position = new Vector3(0f, 0f, 10f);
            ambience = go.AddComponent<AudioObjectAmbience>();
            ambience._ambientSFX = "AMB_WATERFALL";
            ambience._ambientSFXStartVol = 0.8f;
            ambience._ambientSFXRadiusOverride = 20f;
            // The sound is made at run time: the scene holds none.
            ambience._ambientAudioObject = null;
        });
        EngineLoop.Frame();
        return ambience;
    }

    [Fact]
    public void AnAmbienceLoopsAtItsVolumeFadedByDistanceAndPitchedByTheTimeScale()
    {
        AudioObjectAmbience ambience = BuildLevel();
        ClockStone.AudioObject sound = ambience.AudioObject;
        Assert.Equal("AMB_WATERFALL", sound.audioID);
        Assert.Same(ambience.transform, sound.transform.parent);
        Assert.True(sound.primaryAudioSource.loop);
        Assert.Equal(0.4f, sound.volume, 3);

        Time.timeScale = 0.5f;
        GameplayAudioManager.s_muted = true;
        EngineLoop.Frame();
        Assert.Equal(0.5f, sound.primaryAudioSource.pitch);
        Assert.Equal(0f, sound.volume);
        Time.timeScale = 1f;

        ambience.enabled = false;
        EngineLoop.Frames(2);
        Assert.False(sound);
        Assert.Empty(GameplayAudioManager.s_audioInstancesList);
    }

    [Fact]
    public void TheRangeTheSettingsAndAStoppedSoundAreFollowed()
    {
        AudioObjectAmbience ambience = BuildLevel();
        ambience.UpdateSFXRadiusOverride(40f);
        AudioSettings.GlobalSoundEffectsVol = 0.5f;
        EngineLoop.Frame();
        AudioSettings.GlobalSoundEffectsVol = 1f;
        Assert.Equal(0.8f * 0.5f * 0.75f, ambience.AudioObject.volume, 3);

        ambience.transform.position = new Vector3(0f, 0f, 50f);
        EngineLoop.Frame();
        Assert.Equal(0f, ambience.AudioObject.volume);

        ClockStone.AudioObject first = ambience.AudioObject;
        ClockStone.AudioController.StopAll();
        EngineLoop.Frames(3);
        Assert.False(first);
        Assert.True(ambience.AudioObject.IsPlaying());
    }

    // As TripwireBeam drives it: the beam's hum plays on an emitter kept at the point of the beam
    // closest to the camera, and stops when the beam dies.
    [Fact]
    public void ABeamsHumFollowsThePointClosestToTheListener()
    {
        var mover = new AudioObjectSplineMover(new Vector3(5f, 0f, 3f), TripwireBeam.k_beamAudioID);
        mover.SetSpline(Vector3.zero, Vector3.zero, new Vector3(10f, 0f, 0f), Vector3.zero);
        mover.InitializeAudio(mover.AudioID);
        ClockStone.AudioObject hum = ClockStone.AudioController.GetPlayingAudioObjects(TripwireBeam.k_beamAudioID)[0];
        Assert.True(hum.primaryAudioSource.loop);
        Assert.Equal(new Vector3(5f, 0f, 0f), hum.transform.position);

        mover.UpdateSplinePoints(new Vector3(20f, 0f, -4f), Vector3.zero, Vector3.zero);
        EngineLoop.Frame();
        Assert.Equal(new Vector3(10f, 0f, 0f), hum.transform.position);
        mover.OnAudioFinished();
        EngineLoop.Frame();
        Assert.False(hum);
    }

    // A level played from the start plays its music (LevelData.music) and ambience; the next level naming
    // the same track keeps it playing, and its other ambience replaces the first.
    [Fact]
    public void TheStartLoadsTheAudioSceneAndALevelPlaysItsMusic()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        Audio audio = Audio.Instance;
        Assert.True(audio._initialized);
        Assert.Equal(Game.AUDIO_SCENE_NAME, audio.gameObject.scene.name);
        Assert.Same(ClockStone.AudioController.DoesInstanceExist(), audio.MasterAudioController);
        Assert.Null(ClockStone.AudioController.GetCurrentMusic());

        Game.Instance.PlayLevel("LVL_level_1", true);
        Assert.True(EngineLoop.RunUntil(() => ClockStone.AudioController.GetCurrentMusic() != null, 600));
        ClockStone.AudioObject music = ClockStone.AudioController.GetCurrentMusic();
        Assert.Equal("music_level", music.audioID);
        Assert.True(music.IsPlaying());
        ClockStone.AudioObject city = ClockStone.AudioController.GetCurrentAmbienceSound();
        Assert.Equal("amb_city", city.audioID);
        EngineLoop.Frames(30);

        Game.Instance.PlayLevel("LVL_level_2", true);
        Assert.True(EngineLoop.RunUntil(() => Game.Instance._currentLevel.levelID == "LVL_level_2" && Game.Instance._levelSetup, 600));
        EngineLoop.Frames(30);
        Assert.Same(music, ClockStone.AudioController.GetCurrentMusic());
        Assert.True(music.IsPlaying());
        // Level 2 names another ambience: it replaces the city's.
        Assert.Equal("amb_rain", ClockStone.AudioController.GetCurrentAmbienceSound().audioID);
        Assert.False(city.IsPlaying());
    }

    // A one-shot placed in the level plays when enabled, after its delay; an animation's footstep event
    // plays the footstep on the animated object.
    [Fact]
    public void AOneShotPlaysAfterItsDelayAndAFootstepEventPlaysOnItsObject()
    {
        AudioPlayOneShot oneShot = null;
        AudioAnimationEvent legs = null;
        EngineLoop.Build(() =>
        {
            oneShot = new GameObject("DoorSlam").AddComponent<AudioPlayOneShot>();
            oneShot.playOnEnable = true;
            oneShot.audioRef = "SFX_DOOR_SLAM";
            oneShot.delay = 0.5f;
            legs = new GameObject("MechLegs").AddComponent<AudioAnimationEvent>();
        });
        EngineLoop.Frames(20);
        Assert.False(ClockStone.AudioController.IsPlaying("SFX_DOOR_SLAM"));
        EngineLoop.Frames(15);
        Assert.Same(oneShot.transform, ClockStone.AudioController.GetPlayingAudioObjects("SFX_DOOR_SLAM")[0].transform.parent);

        legs.OnFootstep();
        Assert.Same(legs.transform, ClockStone.AudioController.GetPlayingAudioObjects(AudioAnimationEvent.ID_FOOTSTEP)[0].transform.parent);
    }
}
