using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using Action = System.Action;
using UnityEngine.Audio;
using System.Runtime.CompilerServices;
using UnityEngine.InputSystem;
using Steamworks;
using Global;
using System.Linq;
using QFSW.QC;
using UnityEngine.EventSystems;
using FMODUnity;

public partial class Game : Singleton<Game>
{
    public int maxLevelTime, m_autoWinFrames;
    public Action winAction;
    public bool actionCompleted;
    public Action storedPlaylistAction;
    public Coroutine _levelSetupCoroutine;

    public enum InitializationState
    {
        Uninitialized,
        Start,
        PrefsLoaded,
        MenuHolderLoading,
        MenuHolderLoaded,
        SaveDataLoading,
        SaveDataLoaded,
        AdditionalScenesLoading,
        AdditionalScenesLoaded,
        Complete
    }

    public delegate void LoadCallback();

    // FIELD DEFINITIONS

    // Console
    public GameConsole _gameConsole;
    // Level info
    public LevelData _currentLevel;
    // Persistent data
    public GameData _gameData;
    // Dialogue data
    public DialogueData _dialogueData;
    // Level setup flag
    public bool _levelSetup = false;
    // Current playthrough
    public LevelPlaythrough _currentPlaythrough;
    // Is the current level a known, archive level?
    public bool _levelPlayedFromArchive = false;
    // Menu scene
    public const string MENU_SCENE_NAME = "MenuHolder";
    // Audio scene
    public const string AUDIO_SCENE_NAME = "Audio";
    // Enemy scene
    public const string ENEMIES_SCENE_NAME = "Enemies";
    // Debug scene
    public const string DEBUG_SCENE_NAME = "Debug";
    // Frame wait flag
    public bool _waitForStaging = false;
    // Sound ducking for director
    public const float MUSIC_DUCK_AMOUNT_ON_DEATH = 0.25f;
    // Sound ducking for intertitle
    public const float SFX_DUCK_AMOUNT_ON_PAUSE = 0.0f;
    public const float MUSIC_DUCK_AMOUNT_ON_PAUSE = 0.4f;
    // Mission in progress flag
    public const string HUB_VARIABLE_MISSION_IN_PROGRESS = "MISSION_IN_PROGRESS";
    // Medal and award details...
    public const float GAME_MEDAL_NEARMISS_CENTISECONDS = 100.0f; // The time within which a near-miss state can occur.
    // Last music tracking (co-op)
    public float _lastMusicTime;
    public string _lastMusicID;

    /**
     * Initialization state. This is checked to trigger loading splash screens, UI... it drives the game's initialization.
     */
    public InitializationState _initializationState = InitializationState.Uninitialized;
    public bool Initialized => _initializationState == Game.InitializationState.Complete;
    public bool MenuHolderReady => _initializationState >= InitializationState.MenuHolderLoaded;

    public event Action OnInitializationComplete;
    public event Action OnLevelLoadComplete;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Initialize()
    {
        if(_initializationState != InitializationState.Uninitialized)
        {
            // Already initialized.
            return;
        }

        _initializationState = InitializationState.Start;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetInitializationState(InitializationState initializationState)
    {
        _initializationState = initializationState;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnGameDataLoaded()
    {
        _initializationState = InitializationState.SaveDataLoaded;
        GameEvents.GameLoaded();
#if EXODUSTEST
        if(Game.Instance._currentLevel != null)
        {
            SceneManager.LoadScene(Game.Instance._currentLevel.GetSceneName());
        }
#endif
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetWaitForStaging(bool s)
    {
        _waitForStaging = s;
    }

    /// <summary>
    /// Play a custom-made level.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PlayLevel(LevelData newLevel, bool fromArchive, bool fromRestart = false)
    {
        _levelSetupCoroutine = StartCoroutine(LevelSetupRoutine(newLevel, null, fromRestart, fromArchive));
    }

    /// <summary>
    /// Play a level by level ID.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PlayLevel(string newLevelID, bool fromArchive, Action onLevelLoadComplete = null)
    {
        int index = GameData.TryGetLevelIndex(newLevelID);
        if(index >= 0)
        {
            _levelSetupCoroutine = StartCoroutine(LevelSetupRoutine(index < 20 ? GameData.STANDARD_LEVEL_MAP[index + 1] : GameData.OVERDRIVE_LEVEL_MAP[index - 20], onLevelLoadComplete, false, fromArchive));
        }
        else
        {
            _levelSetupCoroutine = StartCoroutine(LevelSetupRoutine(MissionData.INTERNAL_MISSION_MAP[newLevelID], onLevelLoadComplete, false, fromArchive));
        }
    }

    /// <summary>
    /// Performs a fresh load of a level. Used on restart
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PlayCurrentLevelFromContinue()
    {
        // This functionality is a bit different than that for a "restart", since continue DOES use the psuedo-loading state...
        Action continueReceipt = () =>
        {
            // First load the last level in the move history. This is exactly what we played last, and what we need to continue playing...
            LevelData ld = SaveData.GameData.PeekMove();
            PlayLevel(ld, false, false);
        };

        Global.Hub.UIController.FadeCinemaBars(false, Color.black, () =>
        {
            StartCoroutine(LoadSceneAdditive("Loading", true, true, 0.0f, true));
            StartCoroutine(LoadScene(MENU_SCENE_NAME, false, true, true, () =>
            {
                continueReceipt();
                StartCoroutine(LoadScene(Game.AUDIO_SCENE_NAME, false, false, true));
                LiftScreen("Loading", null, 0.1f);
            }, true));
        });
    }

    /// <summary>
    /// Performs a fresh load of a level. Used on restart
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PlayCurrentLevel(bool useTravelLoad = true)
    {
        LevelData ld = SaveData.GameData.DoMoveScreen(); // Doing a loading screen. Either forcibly count the current level, or the past level
        PlayLevel(ld, true, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PlayNextArchiveLevel()
    {
        int nextID = Game.Instance.GetCurrentLevel().levelIntegerID + 1;
        string nextIDStr = GameData.IDToLevelID(nextID);

        Action load = () =>
        {
            Instance.CancelLevelSetup();
            Instance.PlayLevel(nextIDStr, true, () =>
            {
                (Hub.UIController as MissionMenuController)?.AnnounceArchiveLevel(GameData.TryGetLevelIndex(nextIDStr), null);
            });
        };

        load();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool GetIsNextArchiveLevelUnlocked()
    {
        int nextLevelID = Game.Instance.GetCurrentLevel().levelIntegerID + 1;
        if(GameData.TryGetLevelData(nextLevelID) == null) { return false; }
        // Do a crude check to see if any point indices up to the current one are out of bounds for our campaign progress...
        if(GameData.HasCampaign(GameData.TryGetLevelIndex(GetCurrentLevel()) + 2)) { return false; }
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CancelLevelSetup()
    {
        if(_levelSetupCoroutine != null)
        {
            Instance.StopCoroutine(_levelSetupCoroutine);
            _levelSetupCoroutine = null;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AcceptCurrentMission()
    {
        _gameData.SetGameVariable(HUB_VARIABLE_MISSION_IN_PROGRESS, "true");
        _gameData.SaveGameVariables();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PlayCurrentMission()
    {
        LevelData mission = GetCurrentLevel();

        Global.Hub.UIController.FadeCinemaBars(false, Color.black, () =>
        {
            StartCoroutine(LoadSceneAdditive("Loading", true, true, 0.0f, true));
            StartCoroutine(LoadScene(MENU_SCENE_NAME, false, true, true, () =>
            {
                if(string.IsNullOrEmpty(mission.cutsceneIDs))
                {
                    mission = MissionData.TryGetLevelData(GameData.HUBCUTSCENE_LEVEL_ID);
                    Playlist p = mission.externalPlaylist;
                    if(p.id == null) { p.id = "external"; }

                    Action postCutscene = () =>
                    {
                        Global.Hub.ResetCursor();
                        Global.Hub._placeholderPlayer.enabled = true;
                        Global.Hub.MENU_ACTIVE_STATE = MainMenu.State.Mission;
                        UIController mainUIController = Hub.UIController as UIController;
                        Global.Hub.lockoutInput = true;
                        mainUIController.FadeUIPanel(UIController.PanelState.Menu, 1f, new Action(() =>
                        {
                            Global.Hub._placeholderPlayer.transform.position = Global.Hub.m_playerStart.position;
                            Global.Hub.lockoutInput = false;
                            Global.Hub.SetPlayerInput(true);
                            SaveData.GameData.SetGameVariable(Game.HUB_VARIABLE_MISSION_IN_PROGRESS, "false");
                            SaveData.GameData.SaveGameVariables();
                        }));
                        Global.Hub._hubInputManager._authorizedControlPointIndices.Clear();
                        Global.Hub._hubInputManager._lockedInCampaignPoints.Clear();
                        Global.Hub.UpdateCursorTextures(0);
                        p.AddAction(new PlaylistAction(() =>
                        {
                            if(MUSIC_ENABLED)
                            {
                                Global.Hub._musicLoopState.dialogueSource.PlayMenuMusic(null);
                            }
                            if(AMBIANCE_ENABLED)
                            {
                                Global.Hub._musicLoopState.dialogueSource.PlayMenuAmbiance(null);
                            }
                        }));

                        Global.Hub.PlayDialoguePlaylistThenAction(p);
                    };

                    Global.Hub.PlayDialoguePlaylistThenAction(mission.externalPlaylist, () =>
                    {
                        Global.Hub.MENU_ACTIVE_STATE = MainMenu.State.Dialogue;
                        Hub.UIController.SetWhiteboardText("");
                        Hub._handSlideController.whiteboard.MoveWhiteboard(false);

                        Action load = () =>
                        {
                            Instance.CancelLevelSetup();
                            LiftScreen("Loading", () =>
                            {
                                if(!string.IsNullOrEmpty(mission.cutsceneIDs))
                                {
                                    Global.Hub.PlayCutsceneCinematicThenAction(mission.cutsceneIDs.Split(','), () =>
                                    {
                                        Global.Hub.resumePlaylist = null;
                                        postCutscene();
                                    });
                                }
                                else
                                {
                                    postCutscene();
                                }

                            });
                            Hub.UIController.HideGlassPane();
                            Global.Hub.lockoutInput = false;
                        };

                        load();
                    });
                }
                else
                {
                    StartCoroutine(LoadScene(Game.AUDIO_SCENE_NAME, false, false, true));
                    if(mission.cutsceneIDs.Contains("010") || mission.cutsceneIDs.Contains("011"))
                    {
                        PlayLevel(mission, false);
                    }
                    else
                    {
                        LiftScreen("Loading", () =>
                        {
                            Global.Hub.PlayCutsceneCinematicThenAction(mission.cutsceneIDs.Split(','), () =>
                            {
                                Action onLoadComplete = () =>
                                {
                                    Hub.UIController.FadeCinemaBars(true, Color.black);
                                };
                                Instance._levelSetupCoroutine = Instance.StartCoroutine(Instance.LevelSetupRoutine(mission, onLoadComplete));
                            });
                        });
                    }
                }
            }));
        });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetActionCompleted()
    {
        actionCompleted = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator PlayHubActionPlaylist(HubActionPlaylist playlist)
    {
        if(Global.Hub == null)
        {
            yield break;
        }

        Global.Hub.MENU_ACTIVE_STATE = MainMenu.State.None;
        yield return new WaitForSeconds(0.5f);
        actionCompleted = false;
        Global.Hub.actionCamera.PlayActionCameraIteration(playlist.actionCameraPathID);
        yield return new WaitForSecondsRealtime(playlist.actionWait);
        FMODUnity.RuntimeManager.PlayOneShot(FMODConstants.SFX_HubCameraSwitch.path);
        Global.Hub._hubInputManager.cameraController.ToggleCamera(true);
        Global.Hub.MENU_ACTIVE_STATE = MainMenu.State.Mission;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator LocationSetupRoutine(LocationData location, Action onLevelLoadComplete, bool forceReload)
    {
        _gameConsole.SetVisible(false);
        _levelSetup = false;
        Debug.Log("Game :: LocationSetupRoutine - ENTER");
        _currentLevel = null;
        _waitForStaging = true;
        _gameData.SetLocation(location);
        string scene = _gameData.GetSceneNameFromLocation();
        // Load min level scenes
        StartCoroutine(LoadSceneAdditive(scene, false));
        // Enemies scene
        AsyncOperation loadEnemies = SceneManager.LoadSceneAsync(ENEMIES_SCENE_NAME, LoadSceneMode.Additive);
        while(!loadEnemies.isDone)
        {
            yield return null;
        }
        Debug.Log("Game :: LocationSetupRoutine - ENEMIES FINISHED");
        // Wait for some number of frames while we cool our jets.
        while(_waitForStaging)
        {
            yield return null;
        }
        Debug.Log("Game :: LocationSetupRoutine - EXIT");
        if(onLevelLoadComplete != null)
        {
            onLevelLoadComplete.Invoke();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator LevelSetupRoutine(LevelData newLevel, Action onLevelLoadComplete = null, bool fromRestart = false, bool fromArchive = false)
    {
        _gameConsole.SetVisible(false);
        _levelSetup = false;
        // Fast-track save the game!
        SaveData.GameData.SetLastLevelID(newLevel.levelID);
        // Set the current level
        LevelData previousLevel = _currentLevel;
        _currentLevel = newLevel;
        if (Audio.Instance != null) Audio.Instance.OnLoadMission(newLevel is MissionData mission ? mission.missionID : newLevel.missionData?.missionID);
        Debug.Log("Game :: LevelSetupRoutine - ENTER");
        Hub.gameObject.SetActive(false);
        bool liftedScreen = false;
        if(Global.Hub.STAGED)
        {
            LiftScreen("Loading", null, 0.1f);
            liftedScreen = true;
        }
        Playlist p = newLevel.preplaylist;

        var t0_text = newLevel is MissionData missionData ? missionData.t0_text : "";
        if(t0_text.Length > 0)
        {
            DialoguePush dlg2 = new DialoguePush();
            DialogueNode dialogueNode = _dialogueData.GetDialogue(t0_text);
            dlg2.data.Add(dialogueNode);
            dlg2.waitForCompletion = true;
            if(newLevel is MissionData mData_) // Handle special t0 text case, replaces Initial Shift
            {
                LevelData mData_mother = MissionData.TryGetLevelData(mData_.unlockerID);
                if(!(mData_mother is MissionData))
                {
                    goto t0TextHandled;
                }

                MissionData md_mother = mData_mother as MissionData;
                // if the current mission's unlocker is also a standalone, a flag may have been set sending us towards the campaign as a proxy
                string unlocker_flag = _gameData.GetGameVariable(b => b.variableName == "special_dialogue_from_level_" + md_mother.levelID);

                // Stop playback
                playlist._dp_asPlayed = null;

                if(newLevel != null && (newLevel.levelID.Contains(GameData.HUBCUTSCENE_LEVEL_ID) || newLevel.levelID.Contains(GameData.HUB_LOC_ID)))
                {
                    if(string.IsNullOrEmpty(unlocker_flag)) { goto t0TextHandled; }
                    else if(!bool.Parse(unlocker_flag)) { goto t0TextHandled; }
                }
                else if(!string.IsNullOrEmpty(unlocker_flag)) { goto t0TextHandled; }
                else if(!md_mother.MeetsUnlockRequirements()) { goto t0TextHandled; }
                // If the campaign level and the mission are both complete
                if(md_mother.IsFullyComplete())
                {
                    // If the mission progress is out of bounds for our current campaign progress, don't play the dialogue...
                    if(!md_mother.IsPacingTest() && GameData.HasCampaign(GameData.TryGetLevelIndex(md_mother)))
                    {
                        goto t0TextHandled;
                    }
                    // Play as normal and turn off any stored playlist
                    if (newLevel != null && !newLevel.levelID.ToLower().Equals(GameData.HUBCUTSCENE_LEVEL_ID))
                    {
                        dlg2.dialogueChannel = DIALOGUE_CHANNELS_FULL.Director;
                        Global.Hub.storedPlaylist = null;
                        Global.Hub.PlayIndependentPlaylist(new Playlist(new IPlaylistAction[]
                        {
                        dlg2
                        }));
                    }
                    SaveData.GameData.SetGameVariable("fbtest_unlock_" + newLevel.levelID.ToLower(), "true");
                    SaveData.GameData.SaveGameVariables();
                }
                // if we have a special response to this mission's mother being new standalone spawned, set our cached playlist to it
                else
                {
                    md_mother.spawnedNew = true;
                    p = player.prefs.GetLong("TestingFlag") == 0
                        ? md_mother.GetAdvanceStandalonePlaylist()
                        : Instance._currentLevel.GetAdvanceStandalonePlaylist();
                    if(p == null)
                    {
                        goto t0TextHandled;
                    }

                    if(fromRestart || hasStartedPlaying)
                    {
                        playlist._dp_asPlayed = dlg2;
                    }
                    else
                    {         
                        dlg2.dialogueChannel = DIALOGUE_CHANNELS_FULL.Tutorial;
                        p.data.Insert(0, dlg2);

                        _gameData.SetGameVariable("special_dialogue_from_level_" + md_mother.levelID, "");
                        _gameData.SetGameVariable("spawned_from_campaign_level", "");
                        _gameData.SaveGameVariables();
                    }
                }
            }
        }
        // A t0 text that does not apply skips to here; the level still loads.
        t0TextHandled:
        Hub.gameObject.SetActive(true);
        Hub.ToggleHub(true);
        Debug.Log("Game :: LevelSetupRoutine - Waiting for Staging to be COMPLETE");
        playlist._dialoguePlaylistRunner.ClearPlaylist();
        playlist._objectivesPlaylistRunner.ClearPlaylist();
        // Hide whiteboard
        Global.Hub._handSlideController.whiteboard.whiteboardAnimator.SetInteger("HasObjectives", 0);
        // Wait for some number of frames while we cool our jets.
        while(_waitForStaging)
        {
            yield return null;
        }
        Debug.Log("Game :: LevelSetupRoutine - STAGING COMPLETE! Setting up level playlists...");
        // Start with loading the level!
        if(newLevel.levelRequiresLoad)
        {
            // First, check if the current scene is loaded - and if it is, unload it!
            if(previousLevel != null)
            {
                SceneManager.UnloadSceneAsync(previousLevel.levelScene);
            }
            // Then, load the level scene (its environment registers anew: EnvironmentManager)
            if (EnvironmentManager.Instance != null) EnvironmentManager.Instance.OnLoadLevel();
            AsyncOperation levelOp = SceneManager.LoadSceneAsync(newLevel.levelScene, LoadSceneMode.Additive);
            while(!levelOp.isDone)
            {
                yield return null;
            }
            yield return null;
            yield return null;
            yield return null;
            // Set the level scene as active
            SetActiveScene(newLevel.sceneIndex);
            if (EnvironmentManager.Instance != null) EnvironmentManager.Instance.SetActiveScene(newLevel.levelScene);
            // Wait for some number of frames while we cool our jets.
            while(_waitForStaging)
            {
                yield return null;
            }
        }
        else
        {
            // Just set the level scene as active...
            SceneManager.SetActiveScene(SceneManager.GetSceneAt(1));
        }
        UpdateManager.UpdateSettings();

        bool isFirstLevel = _currentLevel.levelID == "LVL_level_1";

        // Check init conditions and validity of the playlists + campaign criteria of level!
        if(newLevel.HasPlaylistContent() && newLevel.json.Trim().Length != 0)
        {
            if(isFirstLevel)
            {
                SteamManager.m_CurrentAchievement = ACHIEVEMENT_NAMES.NA_FINISH_FIRST;
            }
        }
        else
        {
            if(Global.Hub != null)
            {
                if(playlist._dp_asPlayed != null && playlist._dp_asPlayed.dlg_fromDebug)
                {
                    playlist._dp_asPlayed = null;
                    UnityEngine.Debug.Log("Playlist maintained from debug!");
                }
                else if(!Global.Hub.STAGED && Game.Instance.GetCurrentLevelType() != LevelData.LevelType.CAMPAIGN)
                {
                    playlist._dp_asPlayed = null;
                    UnityEngine.Debug.Log("Playlist not maintained because we weren't staged, nor were we on the campaign");
                }
            }
        }
        // Read the current playlist
        if(playlist._dp_asPlayed != null)
        {
            Debug.Log("We didn't clear the playlist, sending to runner!");
            yield return new WaitForSeconds(0.5f);
            playlist.EnqueueDialoguePush(this, playlist._dp_asPlayed, true);
        }
        // Start playing the supplied dialogue, if we are on the campaign
        else if (GetCurrentLevelType() == LevelData.LevelType.CAMPAIGN && !State.Instance.CurrentDialogueState().IsEmpty())
        {
            yield return new WaitForSeconds(0.5f);
            HubRestoreStateFromPlaythrough(State.Instance.CurrentDialogueState(), false);
        }
        else
        {
            Debug.Log("Game :: LevelSetupRoutine - Playlist initialized by each level: " + (newLevel.externalPlaylist.hasInitialized || newLevel.preplaylist.hasInitialized));
            while(!(newLevel.externalPlaylist.hasInitialized || newLevel.preplaylist.hasInitialized))
            {
                Debug.Log("Come on you stupid fucking coroutine, get your shit together!");
                yield return new WaitForEndOfFrame();
            }
        }
        yield return new WaitForSeconds(0.5f);
        // Setup the playlist variables for the new level
        _currentPlaythrough.Reset();
        _gameConsole.SetVisible(!GameData.ROLLING);
        _levelSetup = true;
        StartLevelRun();
        if(!isFirstLevel && newLevel.subtitle == "")
        {
            UIController cont = Hub.UIController as UIController;
            currentPanel = UIController.PanelState.Title;
            cont.ToggleIEPanel(true, MainMenu.State.Mission);
            LiftScreen("Loading", null, 0.1f);
            liftedScreen = true;
        }

        Global.Hub.UpdatePlaylistAttributes(false);

        // Enqueue the dialogue playlist, if the loaded level has one...
        if(_currentLevel.externalPlaylist.hasInitialized && _currentLevel.externalPlaylist.data.Count > 0)
        {
            while(!_currentLevel.externalPlaylist.notClearableByRunner)
            {
                yield return null;
            }
            Debug.Log("Game :: LevelSetupRoutine - Enqueued playlist by each level");
            playlist.EnqueueDialoguePush(this, Global.Hub._currentLevel.externalPlaylist.data[0], false, true);
            yield return null;
        }
        // Wait for tutorials...
        while(playlist._dialoguePlaylistRunner._currentPlaythrough != null)
        {
            yield return null;
        }
        // Setup the current music state
        _currentPlaythrough.Reset();
        CheckMusic();
        // Check player input, enable the setup flag based on readiness, enable cursor lock, finally taking the black away!
        if(Instance._initializationState == InitializationState.PrefsLoaded)
        {
            LiftScreen("Loading", null, 0.1f);
            liftedScreen = true;
        }
        SceneManager.UnloadSceneAsync(GameData.LOADING_SCENE_NAME);
        Debug.Log("Did we Lift_the_Scren?: " + liftedScreen);

        if(isFirstLevel && !fromRestart && !fromArchive)
        {
            HubActionPlaylist hap = new HubActionPlaylist()
            {
                actionCamera = null,
                actionCameraPathID = "firstlevelarena",
                actionWait = 0.15f,
                dialoguePlaylist = Global.Hub._currentLevel.preplaylist.data.Cast<DialoguePush>().First(),
                cutsceneCheckpoint = 0
            };
            yield return Game.Instance.StartCoroutine(Global.Hub.PlayHubActionPlaylist(hap));
        }

        if(onLevelLoadComplete != null)
        {
            onLevelLoadComplete.Invoke();
        }
        else
        {
            if(Global.Hub.STAGED)
            {
                Debug.Log("Yo game, we gonna play the level, brotha?");
                StartCoroutine(Hub.UIController.AnnounceLevel(newLevel, !liftedScreen, null));
                Global.Hub.STAGED = false;
            }
            Debug.Log("Game :: LevelSetupRoutine - EXIT");
        }
        yield return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetActiveScene(int activeSceneIndex)
    {
        SceneManager.SetActiveScene(SceneManager.GetSceneAt(activeSceneIndex));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public LevelData GetCurrentLevel()
    {
        return _currentLevel;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OverrideCurrentLevel(LevelData ld)
    {
        _currentLevel = ld;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public LevelData.LevelType GetCurrentLevelType()
    {
        return GetCurrentLevel() == null ? LevelData.LevelType.None : GetCurrentLevel().type;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool SceneLoaded(string scene)
    {
        for(int i = 0; i < SceneManager.sceneCount; i++)
        {
            UnityEngine.SceneManagement.Scene s = SceneManager.GetSceneAt(i);
            if(s.name == scene)
            {
                return true;
            }
        }
        return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator LoadScene(string scene, bool neverReloadSameScene, bool liftScreenAfterLoad = true, bool enforceMinimumTime = true, LoadCallback callback = null, bool frontloadWait = false, bool fromRestart = true)
    {
        MainMenu mmenu = FindObjectOfType<MainMenu>();
        if(mmenu == null)
        {
            yield break;
        }

        if(scene == MENU_SCENE_NAME)
        {
            if(player != null)
            {
                switch(scene)
                {
                    case MENU_SCENE_NAME:
                        player.ResetBindings(MAIN_MENU_KEY_BINDINGS, MAIN_MENU_MOUSE_BINDINGS);
                        break;
                    default:
                        player.ResetBindings(IN_GAME_KEY_BINDINGS, IN_GAME_MOUSE_BINDINGS);
                        break;
                }
            }
            SetCursorLock(false);
        }
        if(SceneLoaded(scene))
        {
            if(neverReloadSameScene)
            {
                // In this case we just want to leave.
                LiftScreen("Loading", liftScreenAfterLoad ? default(Action) : null, enforceMinimumTime ? default(float?) : 0);
                yield break;
            }
            else
            {
                // Unload first, then reload below.
                SceneManager.UnloadSceneAsync(scene);
                yield return null;
                yield return null;
            }
        }
        AsyncOperation load = SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);
        while(!load.isDone)
        {
            yield return null;
        }
        // Success const criteria for menu
        if(scene == MENU_SCENE_NAME)
        {
            // Reset menu control state
            mmenu.SetState(MainMenu.State.Title);
            // Restart title
            mmenu.LoadTitle(true, false);
        }
        else if(scene == Global.Hub.SCENE_NAME && fromRestart)
        {
            Global.Hub.STAGED = true;
            MENU_ACTIVE_STATE = MainMenu.State.Mission;
            // Don't unlock cursor
            yield return new WaitForEndOfFrame();
            Global.Hub.SetControlPointInput(0);
            Global.Hub.SetPlayerInput(true);
        }
        if(callback != null)
        {
            if(frontloadWait)
            {
                LiftScreen("Loading", liftScreenAfterLoad ? default(Action) : null, enforceMinimumTime ? default(float?) : 0);
            }
            callback();
            // Success const criteria for all other cases
            if(!frontloadWait)
            {
                LiftScreen("Loading", liftScreenAfterLoad ? default(Action) : null, enforceMinimumTime ? default(float?) : 0);
            }
        }
        yield break;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator LoadSceneAdditive(string scene, bool liftScreenAfterLoad = true, bool enforceMinimumTime = true, float accumulatedLoadTime = 0.0f, bool fromRestart = false)
    {
        if(SceneLoaded(scene))
        {
            yield break;
        }

        AsyncOperation load = SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);
        if(load == null) { yield break; }
        while(!load.isDone)
        {
            yield return null;
        }
        if(scene == MENU_SCENE_NAME)
        {
            // Reset menu control state
            MainMenu mainMenu = FindObjectOfType<MainMenu>();
            mainMenu.SetState(MainMenu.State.Title);
            // Restart title
            mainMenu.LoadTitle(true, false);
        }
        LiftScreen("Loading", liftScreenAfterLoad ? default(Action) : null, enforceMinimumTime ? default(float?) : 0);
        yield break;
    }

    /// <summary>
    /// Setter for save and dialogue data
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetGameData(GameData gameData, DialogueData dialogueData)
    {
        _gameData = gameData;
        _dialogueData = dialogueData;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        // Update the global playlist manager
        playlist.Update();
        // Update the level checker
        if(_currentPlaythrough != null && _currentPlaythrough.timer < 1000000f)
        {
            if(!fastForwardLevel)
            {
                _currentPlaythrough.timer += Time.deltaTime;
            }
            if(m_mod)
            {
                maxLevelTime += 10;
            }
        }
        // Update initialization state
        UpdateInitializationState();
        // Applicationwide mutes
        MUTE_ALL = fastForwardLevel;
        bool muteAll = MUTE_ALL || ((useFunnyMenu && player.GetButtonDown("F_Custom_Debug_CenterFunnyMenu") || useFunnyMenu && player.GetButtonDown("F_Custom_4")));
        // Slo-mo fun!
        float times = 1f;
        if(useSloMo && (player.GetButtonDown("F_Custom_1") || player.GetButtonDown("F_Custom_4")))
        {
            times = 5f;
        }
        Time.timeScale = muteAll ? 2f : (fastForwardLevel ? 1000f : times * (MainMenu.Instance() != null && MainMenu.Instance().GetIsPaused() ? 0f : 1f));
        if(Instance != null && winAction != null && player.GetButtonDown("F_Custom_2"))
        {
            fastForwardLevel = false;
            winAction();
            winAction = null;
        }
        if(Instance != null && player.GetButtonDown("ResetAudio"))
        {
            FMOD_SKIP_RESET = true;
            RuntimeManager.UnloadAllBanks();
            Instance.StartCoroutine(Instance.LoadScene(AUDIO_SCENE_NAME, false, false, true));
        }
        if(Global.Hub != null)
        {
            Global.Hub.CheckLostFocus();
        }
        if(Global.Hub != null && TimeOverride != -1.0f)
        {
            Global.Hub._currentLevel.limit = TimeOverride;
            Global.Hub.laserManager.m_limit = (uint)(TimeOverride + 2.0f);
            TimeOverride = -1.0f;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public long GetCurrentLevelTimerMicroseconds()
    {
        return _currentPlaythrough == null ? 0 : _currentPlaythrough.GetCurrentTimeMicroseconds();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public long GetCurrentLevelTimerCentiseconds()
    {
        return _currentPlaythrough == null ? 0 : _currentPlaythrough.GetCurrentTimeCentiseconds();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetTimerFormatted(long timeInMicroSeconds)
    {
        long timerInAVGTime = timeInMicroSeconds.TimeFromMicroseconds();
        long timerHours = timerInAVGTime / 3600;
        long timerMinutes = (timerInAVGTime - (timerHours * 3600)) / 60;
        long timerSeconds = timerInAVGTime - (timerHours * 3600) - (timerMinutes * 60);
        string timerHoursString = timerHours.ToString("00");
        string timerMinutesString = timerMinutes.ToString("00");
        string timerSecondsString = timerSeconds.ToString("00");
        return timerHoursString + ":" + timerMinutesString + ":" + timerSecondsString;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetTimerFormattedMillisecond(long timeInMicroSeconds)
    {
        long timerInAVGTime = timeInMicroSeconds.TimeFromMicroseconds();
        long timerHours = timerInAVGTime / 3600;
        long timerMinutes = (timerInAVGTime - (timerHours * 3600)) / 60;
        long timerSeconds = timerInAVGTime - (timerHours * 3600) - (timerMinutes * 60);
        long timerMicroSeconds = timeInMicroSeconds - (timerInAVGTime * 1000000);
        string timerHoursString = timerHours.ToString("00");
        string timerMinutesString = timerMinutes.ToString("00");
        string timerSecondsString = timerSeconds.ToString("00");
        string timerMicroSecondsString = timerMicroSeconds.ToString("00");
        return timerHoursString + ":" + timerMinutesString + ":" + timerSecondsString + ":" + timerMicroSecondsString;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void QuitToTitle(MainMenu.State targetState = MainMenu.State.Title)
    {
        transitionCoroutine = StartCoroutine(LoadScene(MENU_SCENE_NAME, false, true, true, new LoadCallback(() =>
        {
            OnQuit();
            MainMenu uiController = FindObjectOfType<MainMenu>();
            uiController.navigatedToInGameMenu = false;
            Action backHandler = new Action(() =>
            {
                StartCoroutine(LoadScene(GameData.INTRO_SCENE_NAME, false, true, false, () =>
                {
                    uiController.backToTitle = true;
                    Global.Hub._handSlideController.whiteboard.MoveWhiteboard(false);
                    if(targetState != MainMenu.State.OptionsRebind)
                    {
                        uiController.LoadTitle(true, true);
                        UpdateCursorTextures(0);
                        RuntimeManager.PlayOneShot("event:/EXODUSTEST", Vector3.zero);
                    }
                    if(uiController.GetCurrentState() == MainMenu.State.Credits)
                    {
                        uiController._screenCredits.Close();
                    }
                    uiController.SetState(targetState);
                    uiController.UpdatePlatformRichPresence(count++);
                }));
            });
            Game.Instance.State.TryPopState(out DialogueMemento mem);
            if(mem != null)
            {
                HubRestoreStateFromPlaythrough(mem, true);
            }
            else
            {
                backHandler();
            }
        })));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void QuitToLastLevelSelected()
    {
        StartCoroutine(LoadScene(MENU_SCENE_NAME, false, true, true, new LoadCallback(() =>
        {
            OnQuit();
            HubRestoreStateFromLastSelected();
        })));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnQuit()
    {
        FindObjectOfType<MainMenu>().ToggleHud(true);
        GameCamera.Instance.SetMenuCameras(true);
        PostProcessController.SetTrackingOverlayState(false);
        _gameConsole.SetVisible(false);
        if(_currentLevel != null && SceneLoaded(_currentLevel.levelScene)) { SceneManager.UnloadSceneAsync(_currentLevel.levelScene); }
        _currentLevel = null;
        playlist.Clear();
        _currentPlaythrough = new LevelPlaythrough();
        Time.timeScale = 1f;
        maxLevelTime = DEV_LEVEL_MAX_TIME;
        if(Hub != null)
        {
            Destroy(Hub.gameObject);
        }
        else
        {
            ToggleMainMenuEntities(false);
        }
        RuntimeManager.PlayOneShot(FMODConstants.SFX_HubCameraSwitch.path);
        RuntimeManager.PlayOneShot(FMOD_RELEASE_SOUND, Vector3.zero);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool GetIsCurrentLevelStandalone()
    {
        return _currentLevel != null && _currentLevel.levelID.Contains("mis");
    }
}
