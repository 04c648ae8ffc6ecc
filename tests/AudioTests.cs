// Job "music and sound": the Audio scene's objects (the toolkit's AudioController, Audio, AudioMixController) and AudioRegion zones, read through the audio stand-ins.
using ClockStone;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

/// <summary>
/// Each test builds its own objects through EngineLoop.Build or boots the game. It then reads the
/// results back through the static ClockStone.AudioController calls and the components' fields.
/// </summary>
public class AudioTests : EngineTest
{
    public AudioTests()
    {
        // These flags are static members of Singleton<T>, so a value left by an earlier test would
        // carry into this one. Each test resets them to false first.
        Singleton<Audio>.applicationIsQuitting = false;
        Singleton<AudioMixController>.applicationIsQuitting = false;
    }

    // As the Audio scene holds them: the master controller and Audio beside it.
    private static Audio BuildAudioScene()
    {
        Audio audio = null;
        // Audio and its master AudioController share one GameObject, as in the Audio scene.
        EngineLoop.Build(() =>
        {
            GameObject go = new GameObject("Audio");
            audio = go.AddComponent<Audio>();
            audio._masterAudioController = go.AddComponent<ClockStone.AudioController>();
        });
        // Initialize is called only after Build returns.
        audio.Initialize();
        return audio;
    }

    private static void RegisterMissionController(string resourceID, string itemID)
    {
        Resources.RegisterPrefab(resourceID, () =>
        {
            GameObject go = new GameObject(resourceID);
            ClockStone.AudioController ac = go.AddComponent<ClockStone.AudioController>();
            // Each registered prefab is an additional controller whose voice category holds a
            // single item. The mission test uses this to check that the item is found through
            // GetAudioItem only while its controller is loaded.
            ac.isAdditionalAudioController = true;
            ac.AudioCategories = new[] { new AudioCategory { Name = AudioManager.VOICE_CATEGORY, AudioItems = new[] { new AudioItem { Name = itemID } } } };
            return go;
        });
    }

    // From the start, the reset-audio button (F9) loads the Audio scene afresh.
    [Fact]
    public void TheResetAudioButtonReloadsTheAudioScene()
    {
        Boot.Start();
        // The wait is at most 300 frames, followed by 30 more frames so the boot scenes settle
        // before Audio is looked up.
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(30);
        Audio before = Object.FindObjectOfType<Audio>();
        InputDriver.Press("F9");
        EngineLoop.Frame();
        InputDriver.Release("F9");
        EngineLoop.Frames(30);
        // The reference held in before still exists after the reload. Unity's overloaded ==
        // reports a destroyed object as null, while Assert.Null would only check the C# reference.
        Assert.True(before == null);
        Assert.NotNull(Object.FindObjectOfType<Audio>());
    }

    [Fact]
    public void MusicResumesFromItsRecordedTimestamp()
    {
        Audio audio = BuildAudioScene();
        AudioObject first = audio.PlayMusic("music_hub", 0.8f);
        Assert.Equal("music_hub", ClockStone.AudioController.GetCurrentMusic().audioID);
        Assert.Equal(0.8f, first.volumeTotal, 3);
        // The timestamps asserted below assume one frame is 1/60 s. The 120 frames here give the 2
        // s recorded for music_hub, and the 30 frames after the switch give the 0.5 s recorded for
        // music_mission.
        EngineLoop.Frames(120);

        audio.PlayMusic("music_mission", Audio.AudioMusicPlaybackMode.PlayFromStart);
        Assert.Equal(2f, audio._musicPlaybackData["music_hub"].lastTimestamp, 1);
        EngineLoop.Frames(30);

        // Resuming starts a new AudioObject at the recorded 2 s, not the first one.
        AudioObject resumed = audio.PlayMusic("music_hub", Audio.AudioMusicPlaybackMode.PlayFromLastTimestamp);
        Assert.Equal(2f, resumed.audioTime, 1);
        Assert.Equal(0.5f, audio._musicPlaybackData["music_mission"].lastTimestamp, 1);
        EngineLoop.Frames(2);
        // AudioObject converts to false once destroyed. The first music_hub instance is gone two
        // frames after the switch.
        Assert.False(first);
    }

    [Fact]
    public void PlayModesRestartOrKeepTheCurrentMusic()
    {
        Audio audio = BuildAudioScene();
        AudioObject music = audio.PlayMusic("music_hub", Audio.AudioMusicPlaybackMode.PlayFromStart);
        EngineLoop.Frames(60);
        // Asking for the music already playing with this mode hands back the same object instead
        // of starting a new one.
        Assert.Same(music, audio.PlayMusic("music_hub", Audio.AudioMusicPlaybackMode.PlayFromStartIfNotAlreadyPlaying));

        AudioObject restarted = audio.PlayMusic("music_hub", Audio.AudioMusicPlaybackMode.PlayFromStart);
        // PlayFromStart replaces even the music already playing with a new object at time 0.
        Assert.NotSame(music, restarted);
        Assert.Equal(0f, restarted.audioTime);

        // Never played before: from the last timestamp means from the start.
        Assert.Equal(0f, audio.PlayMusic("music_new", Audio.AudioMusicPlaybackMode.PlayFromLastTimestamp).audioTime);

        AudioObject sfx = ClockStone.AudioController.Play("sfx_door");
        audio.StopAllExceptMusic();
        // The frame lets the stopped effect's object be destroyed before it is checked. The music
        // started above, music_new, keeps playing.
        EngineLoop.Frame();
        Assert.False(sfx);
        Assert.True(ClockStone.AudioController.IsPlaying("music_new"));
        audio.StopMusic();
        // StopMusic clears the current music at once, with no frame run first.
        Assert.Null(ClockStone.AudioController.GetCurrentMusic());
    }

    [Fact]
    public void MissionControllersLoadWithTheirMissionAndTakeTheVoiceoverVolume()
    {
        RegisterMissionController("AC_Mission_01", "vo_mission_01");
        RegisterMissionController("AC_Mission_02", "vo_mission_02");
        // The voiceover volume is set before the scene is built, so the first mission load reports
        // 0.5.
        GeneralSettings.voVol = 0.5f;
        Audio audio = null;
        EngineLoop.Build(() =>
        {
            GameObject go = new GameObject("Audio");
            audio = go.AddComponent<Audio>();
            audio._masterAudioController = go.AddComponent<ClockStone.AudioController>();
            audio._missionAudioControllers = new System.Collections.Generic.List<AudioControllerData>
            {
                new AudioControllerData { ID = "01", resourceID = "AC_Mission_01" },
                new AudioControllerData { ID = "02", resourceID = "AC_Mission_02" },
                new AudioControllerData { ID = "03", resourceID = "AC_Missing" },
            };
        });
        float heard = -1f;
        // The handler keeps only the last volume reported, and -1 means none was reported.
        audio.OnChangeVoiceoverVolume += (v, mute) => heard = v;

        // Loading mission 01 loads only its own controller. Its voice item plays at the 0.5
        // voiceover volume, and mission 02's item stays unknown.
        audio.OnLoadMission("01");
        Assert.Equal(0.5f, heard);
        Assert.True(audio.GetMissionAudioControllerData("01").isLoaded);
        Assert.False(audio.GetMissionAudioControllerData("02").isLoaded);
        Assert.Equal(0.5f, ClockStone.AudioController.Play("vo_mission_01").volumeTotal, 3);
        Assert.Null(ClockStone.AudioController.GetAudioItem("vo_mission_02"));

        audio.OnLoadMission("02");
        // The frame lets mission 01's controller be destroyed before its data is checked for a
        // cleared reference and its item for absence.
        EngineLoop.Frame();
        Assert.False(audio.GetMissionAudioControllerData("01").isLoaded);
        Assert.Null(audio.GetMissionAudioControllerData("01").audioControllerRef);
        Assert.Null(ClockStone.AudioController.GetAudioItem("vo_mission_01"));
        Assert.NotNull(ClockStone.AudioController.GetAudioItem("vo_mission_02"));

        GeneralSettings.voVol = 0f;
        // After voVol drops to 0, the refresh applies the new volume, so a voice item then plays
        // at volume 0.
        audio.RefreshVoiceoverVolume();
        Assert.Equal(0f, ClockStone.AudioController.Play("vo_mission_02").volumeTotal);

        // A mission whose controller is not in Resources stays unloaded.
        audio.OnLoadMission("03");
        Assert.False(audio.GetMissionAudioControllerData("03").isLoaded);

        // An ID with no entry in the list gives null rather than empty data.
        Assert.Null(audio.GetMissionAudioControllerData("04"));
    }

    [Fact]
    public void RegionFadesItsAudioInOnEnterAndOutOnLeave()
    {
        AudioRegion region = null;
        PlayerCharacter player = null;
        EngineLoop.Build(() =>
        {
            // Only a bare AudioController is built here. The region plays through the static
            // AudioController calls without any Audio component.
            new GameObject("Audio").AddComponent<ClockStone.AudioController>();
            GameObject zone = new GameObject("Region");
            zone.AddComponent<BoxCollider>().isTrigger = true;
            // The trigger is a 4-unit cube around the origin. A body at x = 20 is outside it, and
            // a body at the origin is inside.
            zone.GetComponent<BoxCollider>().size = new Vector3(4f, 4f, 4f);
            region = zone.AddComponent<AudioRegion>();
            region.audioInfo = new[]
            {
                new AudioRegion.AudioInfo { _type = AudioRegion.AudioInfo.Type.Music, _audioID = "music_cave", _volumeDefault = 0.6f, _onLeaveRegionBehavior = AudioRegion.AudioInfo.OnLeaveRegionBehavior.Pause },
                new AudioRegion.AudioInfo { _type = AudioRegion.AudioInfo.Type.Ambience, _audioID = "amb_drips", _volumeDefault = 1f },
            };
            GameObject body = new GameObject("Player");
            // The player starts outside so that moving it to the origin is a real entry into the
            // trigger.
            body.transform.position = new Vector3(20f, 0f, 0f);
            body.AddComponent<BoxCollider>();
            body.AddComponent<Rigidbody>();
            player = body.AddComponent<PlayerCharacter>();
        });
        EngineLoop.Frames(2);
        Assert.True(region._setup);
        // The region is set up after two frames but plays nothing until the player enters.
        Assert.Null(ClockStone.AudioController.GetCurrentMusic());

        player.transform.position = Vector3.zero;
        EngineLoop.Frames(3);
        AudioObject music = ClockStone.AudioController.GetCurrentMusic();
        Assert.Equal("music_cave", music.audioID);
        Assert.True(music.isFadingIn);
        EngineLoop.Frames(60); // past the 0.85 s fade
        // After the fade the music settles at its _volumeDefault of 0.6, and the ambience at 1.
        Assert.Equal(0.6f, music.volumeTotal, 3);
        Assert.Equal(1f, ClockStone.AudioController.GetCurrentAmbienceSound().volumeTotal, 3);

        player.transform.position = new Vector3(20f, 0f, 0f);
        EngineLoop.Frames(60);
        // The music's Pause behaviour keeps its object paused. The ambience, given no leave
        // behaviour, keeps playing at volume 0.
        Assert.True(music.IsPaused());
        AudioObject ambience = ClockStone.AudioController.GetCurrentAmbienceSound();
        Assert.True(ambience.IsPlaying());
        Assert.Equal(0f, ambience.volumeTotal, 3);

        player.transform.position = Vector3.zero;
        EngineLoop.Frames(60);
        // Re-entering resumes the same paused object rather than starting a new one, and it
        // returns to 0.6.
        Assert.True(music.IsPlaying());
        Assert.Equal(0.6f, music.volumeTotal, 3);
    }

    [Fact]
    public void PauseSnapshotReturnsToTheLastAssignedOne()
    {
        AudioMixController mix = null;
        EngineLoop.Build(() => mix = new GameObject("AudioMixController").AddComponent<AudioMixController>());
        mix.TransitionToSnapshot(AudioMixController.Snapshot.Cutscene, AudioMixController.SNAPSHOT_TRANSITION_CUTSCENE_IN);
        mix.TransitionToSnapshot(AudioMixController.Snapshot.Pause, AudioMixController.SNAPSHOT_TRANSITION_PAUSE_IN);
        // Pause is now the current snapshot, with the transition time that was passed in, 0.1 s
        // here.
        Assert.Equal("Pause", mix.m_audioMixer.CurrentSnapshot.name);
        Assert.Equal(0.1f, mix.m_audioMixer.CurrentTransitionTime);

        mix.TransitionToSnapshot(AudioMixController.Snapshot.LastAssignedState, AudioMixController.SNAPSHOT_TRANSITION_PAUSE_OUT);
        // LastAssignedState returns to Cutscene, because entering Pause did not replace the last
        // assigned snapshot.
        Assert.Equal("Cutscene", mix.m_audioMixer.CurrentSnapshot.name);
        Assert.Same(mix.m_snapshotCutscene, mix.m_lastAssignedSnapshot);
    }

    [Fact]
    public void OneShotPlaysAfterItsDelayOnTheObject()
    {
        AudioPlayOneShot oneShot = null;
        EngineLoop.Build(() =>
        {
            new GameObject("Audio").AddComponent<ClockStone.AudioController>();
            oneShot = new GameObject("Door").AddComponent<AudioPlayOneShot>();
            oneShot.playOnEnable = true;
            oneShot.audioRef = "sfx_door";
            // At 1/60 s a frame, 20 frames are 0.33 s, short of the 0.5 s delay. Another 15 frames
            // reach 0.58 s, and by then the sound is playing.
            oneShot.delay = 0.5f;
            oneShot.gameObject.AddComponent<AudioAnimationEvent>();
        });
        EngineLoop.Frames(20);
        Assert.False(ClockStone.AudioController.IsPlaying("sfx_door"));
        EngineLoop.Frames(15);
        // The one-shot's sound object is parented to the Door's transform, so it plays on that
        // object.
        Assert.Same(oneShot.transform, ClockStone.AudioController.GetPlayingAudioObjects("sfx_door")[0].transform.parent);

        // The animation event on the same object plays the footstep sound when called directly.
        oneShot.GetComponent<AudioAnimationEvent>().OnFootstep();
        Assert.True(ClockStone.AudioController.IsPlaying(AudioAnimationEvent.ID_FOOTSTEP));
    }
}
