/*
 * The other half of Game: the input player, the playlist runner, the state stack of dialogue
 * mementos, the debug and timing switches Update reads, the loading screen lift, cursor and input
 * bindings, the menu-side helpers the first half calls, and a level's run: its start (timer, win
 * armed) and its win (medal, best time kept and saved, results shown).
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class Game
{
    // The Rewired player 0, with the key and mouse maps chosen per scene.
    public class InputPlayer
    {
        public class Prefs
        {
            public long GetLong(string key) => PlayerPrefs.GetInt(key, 0);
        }

        public Prefs prefs = new Prefs();
        public string keyboardMap;
        public string mouseMap;

        public Rewired.Player rewired => Rewired.ReInput.players.GetPlayer(0);

        public bool GetButtonDown(string action) => rewired != null && rewired.GetButtonDown(action);

        public void ResetBindings(string keyboardMapCategory, string mouseMapCategory)
        {
            keyboardMap = keyboardMapCategory;
            mouseMap = mouseMapCategory;
        }
    }

    public const string MAIN_MENU_KEY_BINDINGS = "MainMenuKeyboard";
    public const string MAIN_MENU_MOUSE_BINDINGS = "MainMenuMouse";
    public const string IN_GAME_KEY_BINDINGS = "InGameKeyboard";
    public const string IN_GAME_MOUSE_BINDINGS = "InGameMouse";
    public const int DEV_LEVEL_MAX_TIME = 600;
    public const string FMOD_RELEASE_SOUND = "event:/UI/Release";

    public InputPlayer player = new InputPlayer();
    public PlaylistManager playlist = new PlaylistManager();
    public State State => State.Instance;

    // Debug and timing switches: fast-forward a level, extend its time, mute, slow motion.
    public bool fastForwardLevel;
    public bool m_mod;
    public static bool MUTE_ALL;
    public bool useFunnyMenu;
    public bool useSloMo;
    public static bool FMOD_SKIP_RESET;
    public static bool MUSIC_ENABLED = true;
    public static bool AMBIANCE_ENABLED = true;
    // A level time limit to force on the hub's level, -1 for none.
    public float TimeOverride = -1.0f;
    public bool hasStartedPlaying;
    public Coroutine transitionCoroutine;
    // Rich presence updates sent so far.
    public int count;
    public UIController.PanelState currentPanel;

    public MainMenu.State MENU_ACTIVE_STATE
    {
        get => Global.Hub != null ? Global.Hub.MENU_ACTIVE_STATE : MainMenu.State.None;
        set { if (Global.Hub != null) Global.Hub.MENU_ACTIVE_STATE = value; }
    }

    // The scene-wide handles Game reaches as Global: the live hub.
    public class GlobalHandles
    {
        public global::Global.Hub Hub => global::Global.Hub._instance;
    }

    public static readonly GlobalHandles Global = new GlobalHandles();

    public static global::Global.Hub Hub => global::Global.Hub._instance;

    // Unloads the loading screen scene, after minimumTime (seconds, realtime) when given, then calls onLifted.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LiftScreen(string sceneName, Action onLifted, float? minimumTime = null)
    {
        StartCoroutine(LiftScreenRoutine(sceneName, onLifted, minimumTime ?? 0f));
    }

    IEnumerator LiftScreenRoutine(string sceneName, Action onLifted, float minimumTime)
    {
        if (minimumTime > 0f) yield return new WaitForSecondsRealtime(minimumTime);
        if (SceneManager.GetSceneByName(sceneName).isLoaded) SceneManager.UnloadSceneAsync(sceneName);
        onLifted?.Invoke();
    }

    // The boot starts the game's initialization.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        Initialize();
    }

    // Steps the initialization each frame: prefs, then the menu scene, then the save data (and the power
    // prefs, whose lock states count its medals), then the audio scene; each step starts once the one before is done.
    // Once all is in, the saved settings are applied (the volumes on the mixer of the menu scene).
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateInitializationState()
    {
        switch (_initializationState)
        {
            case InitializationState.Start:
                if (_prefsRequested) break;
                _prefsRequested = true;
                GameDataManager.LoadPrefs(() => SetInitializationState(InitializationState.PrefsLoaded));
                break;
            case InitializationState.PrefsLoaded:
                SetInitializationState(InitializationState.MenuHolderLoading);
                StartCoroutine(LoadThenSetState(LoadSceneAdditive(MENU_SCENE_NAME, false), InitializationState.MenuHolderLoaded));
                break;
            case InitializationState.MenuHolderLoaded:
                SetInitializationState(InitializationState.SaveDataLoading);
                GameDataManager.LoadGame(() => GameDataManager.LoadPowerPrefs(OnGameDataLoaded));
                break;
            case InitializationState.SaveDataLoaded:
                SetInitializationState(InitializationState.AdditionalScenesLoading);
                StartCoroutine(LoadThenSetState(LoadSceneAdditive(AUDIO_SCENE_NAME, false), InitializationState.AdditionalScenesLoaded));
                break;
            case InitializationState.AdditionalScenesLoaded:
                // The audio scene's Audio takes up its controllers once that scene is in.
                if (Audio.Instance != null) Audio.Instance.Initialize();
                SetInitializationState(InitializationState.Complete);
                UpdateManager.UpdateSettings();
                OnInitializationComplete?.Invoke();
                break;
        }
    }

    public bool _prefsRequested;

    IEnumerator LoadThenSetState(IEnumerator load, InitializationState done)
    {
        yield return load;
        SetInitializationState(done);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetCursorLock(bool locked)
    {
        Cursor.lockState = locked ? CursorLockMode.Locked : CursorLockMode.None;
        Cursor.visible = !locked;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateCursorTextures(int index)
    {
        if (Global.Hub != null) Global.Hub.UpdateCursorTextures(index);
    }

    // Keeps the music of the last level playing when the new one names the same track, and plays its ambience.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CheckMusic()
    {
        if (_currentLevel == null) return;
        if (_currentLevel.music != _lastMusicID) { _lastMusicID = _currentLevel.music; _lastMusicTime = 0f; }
        if (Audio.Instance != null && !string.IsNullOrEmpty(_currentLevel.music)) Audio.Instance.PlayMusic(_currentLevel.music, Audio.AudioMusicPlaybackMode.PlayFromStartIfNotAlreadyPlaying);
        // The level's ambience loops beside its music through the toolkit's ambience sound: kept when the
        // next level names the same one, replaced by another, stopped by a level that names none.
        if (Audio.Instance == null) return;
        ClockStone.AudioObject ambience = ClockStone.AudioController.GetCurrentAmbienceSound();
        if (string.IsNullOrEmpty(_currentLevel.ambience)) ClockStone.AudioController.StopAmbienceSound();
        else if (ambience == null || ambience.audioID != _currentLevel.ambience) ClockStone.AudioController.PlayAmbienceSound(_currentLevel.ambience);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ToggleMainMenuEntities(bool on)
    {
        MainMenu menu = FindObjectOfType<MainMenu>();
        if (menu != null) menu.gameObject.SetActive(on);
    }

    // Puts the hub back into the dialogue state a memento recorded.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void HubRestoreStateFromPlaythrough(DialogueMemento memento, bool popped)
    {
        if (memento == null || memento.IsEmpty()) return;
        playlist.EnqueueDialoguePush(this, memento.push, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void HubRestoreStateFromLastSelected()
    {
        if (State.TryPopState(out DialogueMemento memento)) HubRestoreStateFromPlaythrough(memento, true);
    }

    // The level is set up and its run starts: the menu leaves its screens for play (no menu state, from
    // which it pauses), the run's timer (the results read it) starts and its win is armed.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartLevelRun()
    {
        if (MainMenu.Instance() != null) MainMenu.Instance().SetState(MainMenu.State.None);
        HelperMethods.START_LEVEL();
        winAction = CompleteLevel;
    }

    // The level is won: the run's time against the level's medal times (ace, gold, silver; slower
    // still earns bronze), the best time and medal kept in its stats and saved, and the results shown.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CompleteLevel()
    {
        LevelData level = _currentLevel;
        if (level == null) return;
        long time = GetCurrentLevelTimerMicroseconds();
        GhostRecorder.OnLevelComplete();
        float seconds = time / 1000000f;
        int medal = seconds <= level.timeAce ? (int)Medals.Ace : seconds <= level.timeGold ? (int)Medals.Gold : seconds <= level.timeSilver ? (int)Medals.Silver : (int)Medals.Bronze;
        // Missed the next medal by less than the near-miss time.
        float next = medal == (int)Medals.Gold ? level.timeAce : medal == (int)Medals.Silver ? level.timeGold : medal == (int)Medals.Bronze ? level.timeSilver : 0f;
        bool nearMiss = next > 0f && (seconds - next) * 100f <= GAME_MEDAL_NEARMISS_CENTISECONDS;

        LevelStats stats = level.stats ?? (level.stats = new LevelStats());
        int previousMedal = stats._medalAchieved;
        int oldRank = Singleton<GameData>.Instance.GetNeonRank();
        stats._timeLastMicroseconds = time;
        stats._newBest = stats._timeBestMicroseconds <= 0 || time < stats._timeBestMicroseconds;
        if (stats._newBest) stats._timeBestMicroseconds = time;
        stats._medalAchieved = Math.Max(previousMedal, medal);
        stats._lastPlaythrough = _currentPlaythrough;
        _currentPlaythrough = new LevelPlaythrough();
        if (GameDataManager.levelStats != null) GameDataManager.levelStats[level.levelID] = stats;
        GameDataManager.SaveLevelStats();
        GameDataManager.SaveGame();
        // A new ace medal counts in the achievements' stats; its sync grants the ace medal achievements, kept in Steam.
        if (medal == (int)Medals.Ace && previousMedal != (int)Medals.Ace)
        {
            Achievements.IncrementAceMedals(storeStats: true);
            Achievements.SyncAceMedalAchievements(true);
            CharacterStats.StoreStats();
        }
        // The run's score goes to the level's board (the level timer is the run's time).
        RunManager.Instance.speedrunLevelTimer = seconds;
        LeaderboardIntegrationSteam.UploadScore(level, null);
        Debug.Log("Game :: level " + level.levelID + " complete in " + GetTimerFormatted(time) + ", medal " + (Medals)medal + (stats._newBest ? " (new best)" : ""));

        MainMenu menu = MainMenu.Instance();
        MenuScreenResults results = menu != null ? menu._screenResults as MenuScreenResults : null;
        if (results == null) return;
        if (GameController.Instance != null) GameController.Instance.levelData = level;
        // The level's mentor starts at the first rank until one is recorded.
        if (!level.mentorDictionary.ContainsKey(level.currentMentor)) level.mentorDictionary[level.currentMentor] = new LevelData.MentorInfo { mentorLevel = 1 };
        results.SetMedal(medal, 0, stats._insightXp, oldRank, Singleton<GameData>.Instance.GetNeonRank(), previousMedal, nearMiss);
        results.SetMode(GetIsCurrentLevelStandalone() ? MenuScreenResults.Mode.WonStandaloneLevel : MenuScreenResults.Mode.WonStoryLevel);
        menu.SetState(MainMenu.State.Results);
        results.leaderboardsAndLevelInfoRef.SetLevel(level, false, stats._newBest, false, false);
        results._levelCompleteRoutine = results.StartCoroutine(results.LevelCompleteRoutine());
    }
}
