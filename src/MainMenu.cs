using System.Collections;
using eToile.Utility;
using eToile.Cards;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.UI;
using UnityEngine.Rendering.PostProcessing;
using System;
using System.Runtime.CompilerServices;
using UnityEngine.InputSystem;
using UnityEngine.EventSystems;
using eToile;
using eToile.Audio;

public class MainMenu : MonoBehaviour
{
    public static MainMenu _instance;

    public State _currentState;
    public State _jobArchiveOriginState;
    public bool _reloadButtonsOnBack;

    public static State _lastMenuState;
    public static State _lastMenuStateBeforePause;

    public static string _lastCampaignID = "";
    public static string _lastMissionID = "";

    public GameObject CRTCamera;              

    public Image _menuIcon;

    public MenuScreen _screenTitle;
    public OptionsMenuTabManager _screenOptions;
    public MenuScreenOptionsRebind _screenOptionsRebind;
    public MenuScreenCampaigns _screenCampaign;
    public MenuScreenMission _screenMission;
    public MenuScreenLevel _screenLevel;
    public MenuScreenItemShowcase _screenItemShowcase;
    public TextMeshProUGUI countdownText;
    public TorvaBexLocalizedText countdownText_Localized;
    public MenuScreen _screenPause;
    public MenuScreenStaging _screenStaging;
    public MenuScreen _screenResults;
    public MenuScreen _screenCustomization;
    public MenuScreenLocation _screenLocation;
    public MenuScreen _screenInventory;
    public MenuScreen _screenStore;
    public MenuScreenDialogue _screenDialogue;

    public MenuScreenMap _screenMap;
    public MenuPanelInventoryItem _screenInspector;

    public MenuScreenLoading _screenLoading;
    public MenuScreen _screenBlack;
    public MenuScreen _screenTransition;
    public MenuScreenTimePassage _screenTimePassage;
    public MenuScreenTitleCard _screenTitleCard;
    public MenuScreenOutroCard _screenOutroCard;
    public MenuScreenGlobalNeonScore _screenGlobalNeonScore;

    public MenuScreenLevelRush _screenLevelRush;
    public MenuScreenLevelRushComplete _screenLevelRushComplete;
    public MenuScreenLevelRushTutorial _screenLevelRushTutorial;

    public MenuScreenMiracle _screenMiracle;
    public MenuScreenCredits _screenCredits;
    public MenuCharacterRelationship _screenRelationship;

    public MenuScreenPopup _popup;

    public MenuScreenRankUpDisplay _rankUpDisplay;
    public MenuResourcesDisplay _resourcesDisplay;

    public GameObject _bgFadeInGame;
    public GameObject _bgFadeMenu;

    public GameObject _backButton;
    public TextMeshProUGUI _backButtonText;
    public TorvaBexLocalizedText backButtonLocalized;
    public State _backButtonState;

    public string defaultHubTransitionSFX_ID_Enter;
    public string defaultHubTransitionSFX_ID_Exit;

    public float transitionMusicDelay;

    public MonoBehaviour[] _cameraFX;

    // The default campaign ID for the called sidequests
    public const string SIDEQUEST_CAMPAIGN_ID = "C_SIDEQUESTS";
    public const string MAINQUEST_CAMPAIGN_ID = "C_MAINQUEST";

    public enum State
    {
        None,
        Title,
        Options,
        OptionsRebind,
        Campaign,
        Mission,
        Level,
        LevelSidequest,
        Pause,
        Staging,
        Results,
        Customization,
        Dialogue,
        Location,
        LocationExit,
        Inventory,
        Store,
        ItemShowcase,
        Map,
        StoreSidequest,
        Sidequests,
        Loading,
        BlackScreen,
        LocationMapTransition,
        TimePassage,
        GlobalNeonScore,
        LevelRush,
        LevelRushComplete,
        LevelRushTutorial,
        Miracle,
        Credits,
        TitleCard,
        OutroCard,
        RelationshipStatus,
        None_NoPause,
        LevelRushCompleteFailed
    }

    public event Action<bool> OnPauseStateChanged;

    public Color _colorObjectiveMarker;
    public Color ColorObjectiveMarker { get { return _colorObjectiveMarker; } }

    public MenuScreen _currentActiveMenuScreen;
    public MenuScreen CurrentActiveMenuScreen 
    { 
        get {return _currentActiveMenuScreen; }
        set { _currentActiveMenuScreen = value; }
    }
    public bool ignoreNextStartInput = false;
    public bool IgnoreNextStartInput
    {
        get { return ignoreNextStartInput; }
        set { ignoreNextStartInput = value; }
    }

    public State _nextState;
    public bool _isGamePaused;
    public Coroutine _relationshipScreenRoutine;
    public LocationData _currentLocation;
    public Callback<GameOverlayActivated_t> overlayIsOn;
    public Vector2Control _lastMousePos;
    // The states the app starts through; a scene that asks for the first one starts the app.
    public State[] sequence = { State.Title };

    // Starts the app: runs the menu's startup (screens reset, loading, title) again.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartupApp()
    {
        StartCoroutine(Setup());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
	public static MainMenu Instance()
	{
        return _instance;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DisableAll()
    {
        CurrentActiveMenuScreen = null;
        _relationshipScreenRoutine = null;
        _screenTitle.Disable();
        _screenOptions.Disable();
        _screenOptionsRebind.Disable();
        _screenCampaign.Disable();
        _screenMission.Disable();
        _screenLevel.Disable();
        _screenItemShowcase.Disable();
        _screenPause.Disable();
        _screenResults.Disable();
        _screenStaging.Disable();
        _screenLevelRush.Disable();
        _screenLevelRushComplete.Disable();
        _screenLevelRushTutorial.Disable();
        _screenCustomization.Disable();
        _screenLocation.Disable();
        _screenMap.Disable();
        _screenInventory.Disable();
        _screenStore.Disable();
        _screenDialogue.Disable();
        _screenLoading.Disable();
        _bgFadeInGame.SetActive(false);
        _bgFadeMenu.SetActive(false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
    {
        _instance = this;
        CRT.Instance().enabled = false;
        DisableAll();
        StartCoroutine(Setup());
        GameSystems.Instance().GetLevelDirector().SetLevelFreeze(freeze: false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetMenuFX(bool on)
    {
        if(_cameraFX == null)
        {
            return;
        }

        for (int i = 0; i < _cameraFX.Length; i++)
        {
            _cameraFX[i].enabled = on;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator Setup()
    {
        yield return new WaitForEndOfFrame();     

        PostProcessManager.Instance().ClearDOFBlur();
        PostProcessManager.Instance().UpdatePostFX(true);

        Time.timeScale = 1;
        MenuScreenTransition.Instance().SetStoreOnBackTransition(false);

        eToileAudioInstance sfxInstance = SFXActions.PauseLoop(true);
        if (sfxInstance != null)
        {
            sfxInstance.Stop(false);
        }

        _screenStaging.Disable();
        _screenTransition.Disable();
        _screenMap.Disable();
        _screenBlack.Enable();

        Item_UseTokenModal hideModal = FindObjectOfType<Item_UseTokenModal>();
        if (hideModal)
        {
            hideModal.Start();
        }

        TV[] tvList = FindObjectsOfType<TV>();
        for (int i = 0; i < tvList.Length; i++)
        {
            tvList[i].SetState(TV.State.Off);
        }

        if(PlayerData.Instance().GetGameStarted() == false)
        {
            GoToTitle();
        }
        SetState(State.Loading);

        if (PlayerData.Instance().GetGameStarted())
        {
            TV[] tvs = FindObjectsOfType<TV>();
            bool tvsOn = PlayerData.Instance().GetLevelCheckpointData() == null && PlayerData.Instance().GetPlayerCustomData().quest == null;
            for (int i = 0; i < tvs.Length; i++)
            {
                if (tvsOn)
                {
                    if (tvs[i].IsInSideQuestTV() == false) {
                        tvs[i].UI.PushForwardEvent();
                    }
                }
            }
        }
                                       
        _screenLoading.Setup(()=> 
        {
            _screenBlack.Disable();
            _screenLoading.Enable();
        });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GoToLastLevelSelected()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        if (_lastMissionID != "")
        {
            _screenMission.DefaultSetupSelectMission(_lastMissionID);
            return;
        }

        if (_lastCampaignID != "")
        {
            _screenCampaign.DefaultSetupSelectCampaign(_lastCampaignID);
            return;
        }

        GoToTitle();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GoToTitle()
    {
        if (LevelLoader.Instance() != null && LevelLoader.Instance().GetIsInCityLevel())
        {
            SoundManager.Instance().PlayMixSnapShot("MainMenu");
        }

        SelectCampaign(MAINQUEST_CAMPAIGN_ID, false);

        SetState(State.Title);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GoToCredits()
    {
        if (LevelLoader.Instance() != null && LevelLoader.Instance().GetIsInCityLevel())
        {
            SoundManager.Instance().PlayMixSnapShot("MainMenu");
        }

        SelectCampaign(MAINQUEST_CAMPAIGN_ID, false);

        SetState(State.Credits);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public State GetNextState()
    {
       return _nextState;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetState(State newState, bool clearScreens = true, bool animate = true,  bool fromRestart = false, bool fromArchive = false)
    {
        if (newState == _currentState)
            return;

        if(PostProcessManager.Instance() != null)
        {
            PostProcessManager.Instance().UpdatePostFX(false);
        }

        if (newState == State.Map)
        {
            _nextState = _currentState;
        }
        else
        {
            _nextState = State.None;
        }

        if(clearScreens == true)
        {
            ClearMenus();
        }

        SetBackButtonState(_currentState);

        if (fromRestart == false)
        {
        
            _lastMenuState = _currentState;
           
            if(newState == State.Pause && _currentState != State.None)
            {
                _lastMenuStateBeforePause = _currentState;
            }

            State newBackButtonState = _currentState;

            if(newState == State.None)
            {
                newBackButtonState = GetLastMenuState();
            }

            SetBackButtonState(newBackButtonState);
            SetBackButtonText();

        }

        _currentState = newState;
        // The CRT camera's effect follows the change of menu state (CRTEffectController.UpdateCRTEffect).
        CRTEffectController crtEffect = CRTCamera != null ? CRTCamera.GetComponent<CRTEffectController>() : null;
        if (crtEffect != null) crtEffect.UpdateCRTEffect(newState);

        if (_currentState == State.Loading)
        {
            return;
        }
        
        // if we exited a confinement area and our state somehow got reset to something other than None
        // let's just magically set it back I guess
        if (newState == State.None && GameSystems.Instance().GetConfinementSystem().IsInConfinementArea()) {
            SetState(State.LocationExit);
            return;
        }

        MenuScreen currScreenOption = null;

        FreeRoamCameraTarget target = null;

        GameState gameState = GameState.InMenu;

        switch (newState)
        {
            case State.None:
                {
                    currScreenOption = null;
                    break;
                }
            case State.ItemShowcase:
                {
                    LevelDirector ld = GameSystems.Instance().GetLevelDirector();
                    gameState = ld.GetIsConfinedLevel() ? GameState.Confined : GameState.InMenu;
                    currScreenOption = GameSystems.Instance().GetMenuManager()._currentActiveMenuScreen;
                    break;
                }

            case State.Options:
                {
                    gameState = GameState.InMenu;
                    currScreenOption = _screenOptions;
                    break;
                }

            case State.OptionsRebind:
                {
                    gameState = GameState.InMenu;
                    currScreenOption = _screenOptionsRebind;
                    break;
                }

            case State.Title:
                {
                    LevelLoader.Instance().SetIsInCityLevel(false);
                    currScreenOption = _screenTitle;                    
                    gameState = GameState.TitleMenu;
                    break;
                }

            case State.Campaign:
                {
                    gameState = GameState.TitleMenu;
                    currScreenOption = _screenCampaign;
                    PlayerData.Instance().SetIsSideQuest(false);
                    break;
                }

            case State.Mission:
                {
                    gameState = GameState.TitleMenu;
                    currScreenOption = _screenMission;
                    break;
                }     

            case State.Level:
                {
                    gameState = GameState.TitleMenu;
                    LevelLoader.Instance().SetIsInCityLevel(false);
                    PlayerData.Instance().SetIsSideQuest(false);
                    currScreenOption = _screenLevel;
                    break;
                }
            case State.LevelSidequest:
                {
                    gameState = GameState.TitleMenu;
                    currScreenOption = _screenLevel;
                    break;
                }
            case State.Pause:
                {
                    gameState = GameState.Paused;
                    currScreenOption = _screenPause;
                    break;
                }
            case State.Results:
                {
                    gameState = GameState.InMenu;
                    currScreenOption = _screenResults;
                    break;
                }
            case State.Staging:
                {
                    gameState = _screenStaging.StagingWithCinematic() ? gameState = GameState.InGameConfinedDialogue : GameState.InMenu;
                    currScreenOption = _screenStaging;
                    break;
                }  

            case State.Customization:
                {
                    gameState = GameState.InMenu;
                    currScreenOption = _screenCustomization;
                    break;
                }
            case State.Location:
                {
                    gameState = GameState.InGameConfinedDialogue;
                    currScreenOption = _screenLocation;
                    break;
                }
           case State.LocationMapTransition:
                {
                    gameState = GameState.InGameConfinedDialogue;
                    break;
                }               
            case State.LocationExit:
                {
                    gameState = GameState.Confined;
                    break;
                }
            case State.Miracle:
                {
                    gameState = GameState.InGameConfinedDialogue;
                    currScreenOption = _screenMiracle;
                    LevelDirector ld = GameSystems.Instance().GetLevelDirector();
                    ld.GetActiveCharacter().SetPaused(true);
                    MenuGrids grids = FindObjectOfType<MenuGrids>();
                    if(grids != null)
                    {
                        grids.DisablePlayerControls();
                    }           
                    break;
                }
            case State.Inventory:
                {
                    currScreenOption = _screenInventory;
                    gameState = GameState.InMenu;
                    break;
                }
            case State.Store:
            case State.StoreSidequest:
                {
                    currScreenOption = _screenStore;
                    gameState = GameState.InMenu;
                    break;
                }
            case State.Dialogue:
                {
                    currScreenOption = _screenDialogue;
                    gameState = GameState.InMenu;
                    LevelLoader.Instance().SetIsInCityLevel(true);
                    MenuDialogueBackground.Instance()._BG.color = Color.black;
                    MenuDialogueBackground.Instance().Enable();
                    break;
                }
            case State.Map:
                {
                    currScreenOption = _screenMap;
                    gameState = GameState.InMenu;
                    break;
                }

            case State.Loading:
                {
                    if(fromArchive == true)
                    {
                        Debug.Log("Setting JA back with backstate " + _backButtonState);
                        _backButtonState = _jobArchiveOriginState;
                        SetBackButtonText();
                    }
                    break;
                }

            case State.TimePassage:
                {
                    currScreenOption = _screenTimePassage;
                    gameState = GameState.InMenu;
                    _backButton.SetActive(false);
                    break;
                }

            case State.TitleCard:
                {
                    currScreenOption = _screenTitleCard;
                    gameState = GameState.InMenu;
                    _backButton.SetActive(false);
                    break;
                }

            case State.OutroCard:
                {
                    currScreenOption = _screenOutroCard;
                    gameState = GameState.InMenu;
                    _backButton.SetActive(false);
                    break;
                }

            case State.GlobalNeonScore:
                {
                    currScreenOption = _screenGlobalNeonScore;
                    gameState = GameState.InMenu;
                    break;
                }


            case State.LevelRush:
                {
                    currScreenOption = _screenLevelRush;
                    gameState = GameState.TitleMenu;
                    SetBackButtonState(State.Mission); // paused game still acts like level rush

                    PlayerData.Instance().SetIsSideQuest(true);

                    LevelLoader.Instance().SetIsInCityLevel(false);

                    // Level Rush should only work in next-gen mode
                    if (!CCVersionManager.IsNextGenMode())
                    {
                        Debug.LogWarning("Loading Level Rush while not in next gen mode");
                        CCVersionManager.SetNextGenMode(true);
                    }

                    break;
                }
            case State.LevelRushCompleteFailed: {
                currScreenOption = _screenLevelRushComplete;
                gameState = GameState.InMenu;
                SoundManager.Instance().PlayMixSnapShot("LevelRushFail");
                _backButton.SetActive(false);
                SetBackButtonState(State.LevelRushComplete);
                break;
            }
            case State.LevelRushComplete:
                {
                    currScreenOption = _screenLevelRushComplete;
                    gameState = GameState.InMenu;
                    SetBackButtonState(State.LevelRushComplete);
                    break;
                }
            case State.Credits:
                {
                    currScreenOption = _screenCredits;
                    gameState = GameState.InMenu;
                    ItemPrimaryCard.instance.gameObject.SetActive(false);
                    LevelModuleConfiner.Instance().GetComponentInChildren<Camera>().gameObject.SetActive(false);
                    break;
                }
            case State.LevelRushTutorial:
                {
                    currScreenOption = _screenLevelRushTutorial;
                    gameState = GameState.InMenu;
                    break;
                }
            case State.RelationshipStatus:
                {
                    currScreenOption = _screenRelationship;
                    break;
                }
        }


        if (CurrentActiveMenuScreen != null)
        {
            CurrentActiveMenuScreen.Disable();
        }

        _screenInspector.gameObject.SetActive(false);

        if (currScreenOption != null) currScreenOption.Enable();
        
        if(newState == State.ItemShowcase)
        {
            _currentActiveMenuScreen = currScreenOption;
        }

        if (_currentState != State.LevelRush && _currentState != State.LevelRushComplete && _currentState != State.LevelRushTutorial)
        {
            _screenLevel.ClearLevelRushLeaderboard();
        }

        target = gameObject.GetComponentInParent<FreeRoamCameraTarget>();
        target.StopFreeRoamCamera(gameState == GameState.InGameConfinedDialogue ? true: false);
        
        _bgFadeInGame.SetActive(false);
        _bgFadeMenu.SetActive(false);

        switch (_currentState)
        {
            case State.None:
            {
                PauseGameNoStateChange(false);
                    break;  
            }
            case State.Title:
            {
                _bgFadeMenu.SetActive(true);
                gameObject.transform.localPosition = new Vector3(0f,0f,0f);

                break;   
            }
            case State.Campaign:         
            {              
                gameObject.transform.localPosition = new Vector3(-350f,0);

                // Set back button to title screen
                if (_screenCampaign.IsDefaultCampaignSetup())
                {
                    SetBackButtonState(State.Title);
                }

                break;    
            }
            case State.Mission:
            {
                Camera.main.GetComponent<PostProcessLayer>().enabled = true;
                break; 
            }
            case State.Level:
            {
                Camera.main.GetComponent<PostProcessLayer>().enabled = true;
                gameObject.transform.localPosition = new Vector3(520f,0);
                break;    
            }
            case State.LevelSidequest:
            {
                Camera.main.GetComponent<PostProcessLayer>().enabled = true;
                gameObject.transform.localPosition = new Vector3(520f, 0);
                break;
            }
            case State.LevelRush:
            {
                    Camera.main.GetComponent<PostProcessLayer>().enabled = true;
                    gameObject.transform.localPosition = new Vector3(521f,0);
                break;
            }

            case State.Location:        
            case State.Map:        
            {                
                    gameObject.transform.localPosition = new Vector3(-350f,0);
                    break;
            }

            case State.Credits:
                {
                    break;
                }

            case State.TitleCard:
            {
                gameObject.transform.localPosition = new Vector3(-350f, 0f, 0f);

                break;  
                    
            }

            // Pausing states
            case State.Pause:
            case State.Customization:
            case State.Inventory:
            case State.Dialogue:
                PauseGame(true, true, animate);
                break;
        }

        if(CurrentActiveMenuScreen != null && CurrentActiveMenuScreen._blackScreen != null)
        {
            Color screenColor = CurrentActiveMenuScreen._blackScreen.color;
            screenColor.a = 0.75f;

            CurrentActiveMenuScreen._blackScreen.color = screenColor;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public State GetCurrentState()
    {
        return _currentState;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public State GetLastMenuState()
    {
        return _lastMenuState;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetBackButtonState(State state)
    {
        _backButtonState = state;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetBackButtonText()
    {
        if(backButtonLocalized == null)
        {
            return;
        }

        backButtonLocalized.localizationKey = "Back";

        switch(_backButtonState)
        {
            case State.Pause:
            {
                backButtonLocalized.localizationKey = "Cancel";
                break;
            }

            // Sub-back button texts
            case State.RelationshipStatus:
            case State.Credits:
                {
                    backButtonLocalized.localizationKey = "Back";
                    break;
                }
            case State.OptionsRebind:
                {
                    backButtonLocalized.localizationKey = "Options";
                    break;
                }
            case State.Campaign:
            {
                // Do not say continue if we are in a level and no previous states were visited (Editor testing)
                if(backButtonLocalized == null || GetCurrentState() == State.Level)
                {
                    break;
                }

                backButtonLocalized.localizationKey = "Continue";
                break;
            }

            case State.Mission:
            {
                if(_reloadButtonsOnBack == true)
                {
                    _screenMission._missionButtonGrid.UpdateGrid();
                    _reloadButtonsOnBack = false;
                }

                backButtonLocalized.localizationKey = "Missions";
                break;
            }

            case State.LevelSidequest:
            {
                if(_reloadButtonsOnBack == true)
                {
                    _screenMission._missionButtonGrid.UpdateGrid();
                    _reloadButtonsOnBack = false;
                }

                backButtonLocalized.localizationKey = "Sidequests";
                break;
            }
        }

        backButtonLocalized.Localize();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ClearMenus()
    {        
        Cutscene currCutscene = GameSystems.Instance().GetCutsceneSystem().GetCurrentCutscene();

        if (currCutscene == null)
        {
            SetMenuFX(false);
        }
        else
        {
            SetMenuFX(currCutscene._enableMenuFX);
        } 
            
        DisableAll();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SelectCampaign(string campaignID, bool goToMissionScreen = true)
    {
        ClearMenus();

        if (goToMissionScreen == false)
        {
            _lastCampaignID = campaignID;
            SetState(State.Campaign);
        }
        else
        {
            _screenMission.ResetButtons();
            _screenMission.Setup(GameData.instance.campaigns.Find(c => c.campaignID == campaignID));
            _screenMission.DefaultSetupSelectMission("");
            _screenCampaign.DefaultSetupSelectCampaign(campaignID);
            SetState(State.Mission, false);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SelectMission(string missionID, bool goToLevelScreen = true, bool isSidequest = false)
    {
        ClearMenus();

        if(goToLevelScreen == false)
        {
            _lastMissionID = missionID;
            SetState(State.Mission);
        }
        else
        {
            _screenLevel.DefaultSetupSelectLevel(missionID);
            _screenMission.DefaultSetupSelectMission(missionID);
            SetState(isSidequest == true ? State.LevelSidequest : State.Level, false);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SelectLevel(string levelID, bool fromArchive)
    {
        MissionData missionData = LevelSelectManager.Instance().GetMissionDataByLevelID(levelID);

        LevelData levelData = LevelSelectManager.Instance().GetLevelDataByID(missionData.missionID, levelID);

        ConfinementSystem cs = GameSystems.Instance().GetConfinementSystem();
        cs.level = levelData;

        // First confirm that our level data is a level rush. Then confirm next-gen mode
        if (levelData.levelRushType != LevelRush.LevelRushType.None && !LevelRush.Instance.EnableML4) 
        {
            // Force Gen4 mode
            if (!CCVersionManager.IsNextGenMode())
            {
                Debug.LogWarning("Loading Level Rush while not in next gen mode");
                CCVersionManager.SetNextGenMode(true);
            }
        }
        // Next gen mode just in case we were not already in it
        else if (LevelRush.Instance.EnableML4is) 
        {
            if (!CCVersionManager.IsNextGenMode())
            {
                Debug.LogWarning("Loading a Next Gen Mode level while not in next gen mode");
                CCVersionManager.SetNextGenMode(true);
            }
        }
        // Confirm we are NOT in next gen mode if those conditions don't apply. These should be the default states.
        else
        {
            CCVersionManager.SetNextGenMode(false);
        }

        TV[] tvs = FindObjectsOfType<TV>();
        
        for(int i = 0; i < tvs.Length; i++)
        {
            tvs[i].RevertState();

            if(levelData.isSidequest == true)
            {
                string[] sideQuestTVID = StringUtil.EnumerateStringList(levelData.sideQuestTVID);
                                                        
                for(int j = 0; j < sideQuestTVID.Length; j++)
                {
                    if(tvs[i].GetID() == sideQuestTVID[j])
                    {                        
                        tvs[i].SetState(TV.State.On);
                        break;
                    }
                }                
            }
        }

        MenuScreenStaging.Instance().GoToStaging(missionData.missionID, levelID, fromArchive);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPressBackButton()
    {        
        Camera.main.GetComponent<PostProcessLayer>().enabled = true;

        switch (_backButtonState)
        {
            case State.RelationshipStatus:
                {
                    SetState(State.Dialogue, animate: false);
                    break;
                }
            case State.LevelSidequest:
                {
                    LevelLoader.Instance().GoToNeutral();
                    break;
                }
            case State.Mission:
            {
                SelectCampaign(_lastCampaignID, false);

                if (_lastCampaignID == SIDEQUEST_CAMPAIGN_ID)
                {
                    SetState(State.Sidequests);
                }
                else
                {
                    SetState(State.Campaign);
                }

                return;
            }

            case State.Sidequests:
            {
                SetBackButtonState(State.None);
                PauseGame(false);
                SetState(State.None);
                break;
            }

            case State.Campaign:
            {
                SelectCampaign(MAINQUEST_CAMPAIGN_ID, false);

                // If we are in the dev version, go to the campaign screen instead of the title
                if(_lastCampaignID == PlayerData.Instance().GetCampaignID())
                {
                    SetState(State.Campaign);
                    break;
                }

                SetState(State.Title);
                break;
            }

            case State.Title:
            {
                GoToTitle();
                break;
            }

            case State.Options:
            {
                SetState(_lastMenuState);
                break;
            }
            
            case State.OptionsRebind:
            {
                SetState(State.Options);
                break;
            }

            case State.LevelRushComplete:
            {
                SetBackButtonState(State.Mission);
                PauseGame(false);
                SetState(State.Campaign);
                break;
            }

            case State.Credits:
                {
                    SelectCampaign(MAINQUEST_CAMPAIGN_ID, false);
                    SetState(State.Title);

                    break;
                }

            default:
            {                                                
                bool toHub = LevelLoader.Instance().isInLevel;

                if(_lastCampaignID == SIDEQUEST_CAMPAIGN_ID)
                {
                    SetState(State.Sidequests);
                }
                else
                {
                    if (toHub)
                        SetState(State.None);
                    else
                        SetState(State.Location);
                }
                if(_backButtonState == State.Pause)
                {
                    PauseGame(false, true, false);

                    if (GameSystems.Instance().GetLevelDirector().GetActiveCharacter().GetPlayerCharacterType() != PlayerCharacter.PlayerCharacterType.Wireframe)
                    {
                        PostProcessManager.Instance().SetVignetting(PostProcessManager.Instance()._config.defaultVignetting);
                    }
                    else
                    {
                        PostProcessManager.Instance().SetVignetting(PostProcessManager.Instance()._config.wireframeVignettingOn);
                    }
                }
                return;
            }            
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPressButtonQuit() 
    {
            #if UNITY_EDITOR
            UnityEditor.EditorApplication.isPlaying = false;
            #else

            Application.Quit();

            #endif
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPressButtonOptions()
    {
        SetState(State.Options);
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPressButtonLevelRush()
    {
        SetState(LevelRush.GetLevelRushDataByType(LevelRush.LevelRushType.RedRush).seenHellRushHint ? State.LevelRush : State.LevelRushTutorial);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPressButtonNewGame()
    {
        SetState(State.Mission);
        _screenMission.OnPressButtonNewJob();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPressButtonStartGame()
    {
        SetState(State.Campaign);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPressButtonInventory()
    {
        SetState(State.Inventory);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PauseGameFromEventSystem(bool setPause)
    {
        if (_currentState == State.Loading)
        {
            return;
        }

        PauseGame(setPause);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PauseGame(bool setPause, bool clearScreens = true,  bool animate = true)
    {
        if (Instance().GetCurrentState() == GameSystems.Instance().GetLevelDirector().GetInitialMenuState())
        {
            return;
        }
        
        if (_isGamePaused == setPause)
        {
            _isGamePaused = setPause;
            return;
        }

        MiracleDialogueRig miracleRig = MiracleDialogueRig.Instance();

        if (miracleRig != null)
        {
            if (miracleRig.IsInMiracleDialogue() == true && setPause == true)
            {
                return;
            }
        }

        if (setPause == true)
        {
            SetState(State.Pause, clearScreens, animate);
        }
        else
        {
            Time.timeScale = 1;

            if (setPause == false  &&  _nextState != State.Map)
            {
                LevelModule lm = LevelDirector.Instance().GetModuleFocused();
                
                if(lm != null && lm.enabled == false && _currentState != State.Results)
                {
                    lm.SetFocusIdleVisitor();
                }
                
                SetState(State.None, clearScreens, animate);
                
                PlayerCharacter hc = GameSystems.Instance().GetLevelDirector().GetActiveCharacter();
                FreeRoamCameraTarget target = hc.GetComponentInParent<FreeRoamCameraTarget>();
                if (target.GetTransitioning())
                {
                    target.transform.localPosition = new Vector3(0f, 0f, 0f);
                    CancelInvoke();
                    hc.SetPaused(false);
                    DisableAll();
                    if (hc.GetPlayerCharacterType() != PlayerCharacter.PlayerCharacterType.Wireframe)
                    {
                        SetMenuFX(false);
                    }
                }
            }
        }

        if (AudioMixController.Instance != null) AudioMixController.Instance.TransitionToSnapshot(setPause ? AudioMixController.Snapshot.Pause : AudioMixController.Snapshot.LastAssignedState, setPause ? AudioMixController.SNAPSHOT_TRANSITION_PAUSE_IN : AudioMixController.SNAPSHOT_TRANSITION_PAUSE_OUT);
        global::PauseGame.SetPaused(setPause);
        _isGamePaused = setPause;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool GetIsPaused()
    {
        return _isGamePaused;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PauseGameNoStateChange(bool setPause)
    {
         
        Time.timeScale = 1;
        if(setPause == false)
        {
            PauseGame(setPause);
            SetState(State.None, false);
        }
        else
        {
            PauseGame(setPause);
        }

        _isGamePaused = setPause;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPressButtonQuitLevel()
    {
        SaveLoad.Instance().SaveCheckpointData(null);
        PlayerData.Instance().SetCheckpointCount(0);
        PauseGame(false);
        TV[] tvs = FindObjectsOfType<TV>();

        for(int i = 0; i < tvs.Length; i++)
        {
            tvs[i].EndQuest();
        }        

        GameSystems.Instance().GetLevelDirector().StopLevelDirector();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPressButtonRestartLevelRush()
    {
        // reset level so our level-rush score is remembered
        LevelRush.Instance.UpdateLevelRushRank();
        LevelRushResults results = LevelRushResults.Instance();
        if (results == null) {
            PauseGame(false);
            GameSystems.Instance().GetLevelDirector().StopLevelDirector();
            SetBackButtonState(State.Mission); // paused game still acts like level rush
            GoToLastLevelSelected();
            return;
        }

        // Restart level rush after dialogue
        results.OnRestartLevelRushAfterDialogueDone();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPressButtonResetLevel()
    {
        PauseGame(false);
        GameSystems.Instance().GetLevelDirector().StopLevelDirector();
        SetBackButtonState(State.Location);
        GoToLastLevelSelected();
        PostProcessManager.Instance().SetVignetting(GameSystems.Instance().GetLevelDirector().GetActiveCharacter().GetPlayerCharacterType() == PlayerCharacter.PlayerCharacterType.Wireframe ? 
            PostProcessManager.Instance()._config.wireframeVignettingOn : PostProcessManager.Instance()._config.defaultVignetting);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPressButtonReplayLevel()
    {
        PauseGame(false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPressButtonCompleteLevel()
    {
        GameSystems.Instance().GetLevelDirector().StopLevelDirector();
        //Finish Level
        PauseGame(false);
        SetBackButtonState(State.Mission); // paused game still acts like level rush

        PlayerData.Instance().SetLastTutorialLevelComplete(true);

        if (GameSystems.Instance().GetLevelDirector().GetIsConfinedLevel() == true)
        {
            CapCon confinementArea = GameSystems.Instance().GetConfinementSystem().confinementArea;

            if(confinementArea != null)
            {               
                GoToLastLevelSelected();
                return;
            }
        }

        GoToTitle();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPressButtonNextLevel()
    {
        SetBackButtonState(State.Mission); // paused game still acts like level rush
        PauseGame(false);
        GameSystems.Instance().GetLevelDirector().StopLevelDirector();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPressButtonReturnToHub()
    {
        PauseGame(false);
        ReturnToHub();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ReturnToHub()
    {
        _screenResults.Disable();
        _screenLoading.Enable();
        _screenLoading.SetLoadingType(MenuScreenLoading.LoadingType.Normal);
        ScreenControlInput.Instance().ShowControls(false);
        ReadyPlayerMe.Instance().SetArmsUpVisualEffect(false);
        PauseGame(false);
        GameSystems.Instance().GetLevelDirector().StopLevelDirector();

        PlayerCharacter hc = GameSystems.Instance().GetLevelDirector().GetActiveCharacter();
        hc.transform.position = new Vector3(0f, 0f, 0f);
        hc.SelectCharacter(hc.GetPlayerCharacterType(), -90f);
        FreeRoamCameraTarget target = hc.GetComponentInParent<FreeRoamCameraTarget>();
        target.transform.localPosition = new Vector3(0f, 0f, 0f);
        target.StopFreeRoamCamera(false);
        target.SetStartingCirclePosition();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPressButtonJobArchive()
    {
        PauseGame(false);
        GameSystems.Instance().GetLevelDirector().StopLevelDirector();
        PlayerData.Instance().SetLastTutorialLevelComplete(false);

        SelectCampaign(MAINQUEST_CAMPAIGN_ID, false);

        SetBackButtonState(State.Title);

        State prevState = _currentState;
        SetState(State.Loading, fromArchive: true);
        _jobArchiveOriginState = prevState;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPressButtonSidequestShop()
    {
        SetState(State.Sidequests);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPressButtonJobArchiveFromLocation()
    {
        PauseGame(false);
        OnPressButtonJobArchive();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnCompleteSidequest(LevelData sidequestLevelData)
    {
        LocationData actorLocation = GetHubActorLocation(sidequestLevelData.sidequestGiver);

        // Directly return to hub because there is no dialogue for us to listen for end of
        if(actorLocation == null)
        {
            ReturnToHub();

            return;
        }

        // We got the location near the end, since we are in a cutscene we can't directly return to hub
        PlayDialogue("Pause", () => {
            actorLocation = GetHubActorLocation(sidequestLevelData.sidequestGiver);
            // Clear the event board alert if the actor is herself
            if(sidequestLevelData.sidequestGiver.ID == "A_Cohen_Player")
            {
                _screenLocation.sidequestShopButton.SetAlerted(false);
            }

            if (actorLocation != null)
            {
                EnterLocation(actorLocation);

                MapLocation entity = MathUtil.GetEntityFromLocationID<MapLocation>(actorLocation.locationID);
                entity.OnPressedButton();

                UnityEngine.Object? dialogueObject = Resources.Load("Dialogue/" + "DIA_SIDEQUEST_COMPLETED");
                LevelDirector ld = GameSystems.Instance().GetLevelDirector();
                ld.UnloadDialogueObject();
                ld.SetDefaultInitialMenuState(MainMenu.State.Map);
                ld.SetDefaultInitialMenuActor(sidequestLevelData.sidequestGiver);
                ld.LoadDialogueObject(dialogueObject);
            }
            else
            {
                ReturnToHub();
            }
        });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public LocationData GetHubActorLocation(ActorData actor)
    {
        for(int i = 0; i < _screenMap._mapLocations.Length; i++)
        {
            MapLocation mapLoc = _screenMap._mapLocations[i];

            if(mapLoc.GetLocationData() == null)
            {
                continue;
            }

            if (actor == mapLoc.GetLocationData().GetActorAtLocation())
            {
                return mapLoc.GetLocationData();
            }
        }

        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool PlayDialogue(string id, Action onCompleteCallback)
    {
        UnityEngine.Object? dialogueObject = Resources.Load("Dialogue/" + id);
        
        if (dialogueObject == null)
        {
            return false;
        }

        CutsceneSystem cs = GameSystems.Instance().GetCutsceneSystem();
        cs.SetCompleteCallback((Action)OnDialogueEnd + onCompleteCallback);

        LevelDirector ld = GameSystems.Instance().GetLevelDirector();

        ld.UnloadDialogueObject();

        OnDialogueStart();

        // Set state to dialogue
        SetState(MainMenu.State.None, true, true);

        ld.LoadDialogueObject(dialogueObject);

        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    /// @returns whether we are currently playing dialogue or not
    public bool GetIsPlayingDialogue() {
        GameState gameState = GameSystems.Instance().GetLevelDirector().GetGameState();
        switch (gameState) {
            case GameState.InDialogue:
            case GameState.InGameConfinedDialogue: {
                return true;
            }
            default: {
                return false;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDialogueStart() {
        PlayerCharacter playerCharacter = GameSystems.Instance().GetPlayerCharacter();
        if (playerCharacter != null)
        {
            playerCharacter.SetMovement(Vector2.zero);
        }
        
        GFXEffects_Manager.Instance().ResetEffects();
        EnterLocation(null, false, false);
        PauseGameNoStateChange(false);
        MiracleRig.Instance().SetMiracleBarDisplayOn(false);
        GameSystems.Instance().GetLevelDirector().SetGameState(GameState.InDialogue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDialogueEnd() {
        LevelDirector ld = GameSystems.Instance().GetLevelDirector();
        if(ld == null) {
            return;
        }
        ld.SetDefaultInitialMenuState(MainMenu.State.None);
        ld.SetDefaultInitialMenuActor(null);

        if (_currentState != State.Results && LevelRush.Instance.IsLevel() == false) 
        {
            ld.SetGameState(GameState.InGame);
            ld.GetModeMelee().QuitModes();

            ld.ForceInvokeAttackComplete();
            MiracleDialogueRig miracleDialogueRig = MiracleDialogueRig.Instance();
            if(miracleDialogueRig != null && miracleDialogueRig.IsInMiracleDialogue() == true)
            {
                miracleDialogueRig.EndMiracleDialogue();
            }

            PlayerCharacter playerCharacter = ld.GetActiveCharacter();
            playerCharacter.GetModuleAttachFackCover().RevertToLastCover(disabled: true);
            playerCharacter.SetPaused(false);
            PauseGameNoStateChange(false);
            MiracleRig.Instance().SetMiracleBarDisplayOn(true);

            Cutscene currCutscene = GameSystems.Instance().GetCutsceneSystem().GetCurrentCutscene();

            if (currCutscene != null) {
                SetMenuFX(currCutscene._enableMenuFX);
            } else {
                SetMenuFX(false);
            }

            eToileAudioInstance sfxInstance = SFXActions.PauseLoop(true);
            if (sfxInstance != null)
            {
                sfxInstance.Stop(false);
            }

            SetState(State.Location);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnShowRelationshipStatus(ActorData actor, bool forceNoAnimation = false)
    {
        _screenRelationship.SetupRelationshipStatus(actor);

        if (forceNoAnimation == true)
        {
            OnPressBackButton();
        }

        if(_relationshipScreenRoutine == null)
        {
            _relationshipScreenRoutine = StartCoroutine(MenuCharacterRelationship.Instance().UpdateRelationshipMeterCoroutine());
        }

        SetState(State.RelationshipStatus);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnHideRelationshipStatus()
    {
        _screenRelationship.OnHideCharacterRelationship();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void EnterLocation(LocationData data, bool clearScreens = true, bool animate = true)
    {
        if(data != _currentLocation)
        {
            _currentLocation = data;
            
            if(data != null)
            {
                switch(data.locationID)
                {
                    case "HUB_SHOP":
                    {
                        if(PlayerData.Instance().GetDialogueAsTimesAccessed("A_Cohen", -1) < 2)
                        {
                            SetState(State.StoreSidequest, clearScreens, animate);
                            break;
                        }

                        SetState(State.Inventory, clearScreens, animate);
                        break;
                    }

                    case "HUB_MAP":
                    {
                        SetState(State.Map, clearScreens, animate);
                        break;
                    }

                    default:
                    {
                        if (data.GetActorAtLocation() == null)
                        {
                            Debug.LogWarning("Null actor at MapLocation " + data.locationID + " will not set location state");
                            break;
                        }

                        SetState(State.Location, clearScreens, animate);
                        break;
                    }
                }
            }
            else
            {
                LocationData currentLocation = GetCurrentLocation();

                if(currentLocation == null)
                {
                    return;
                }

                switch (currentLocation.locationID)
                {
                    case "HUB_SHOP":
                    {
                        if (PlayerData.Instance().GetDialogueAsTimesAccessed("A_Cohen", -1) < 2)
                        {
                            SetState(State.StoreSidequest, clearScreens, animate);
                            break;
                        }

                        SetState(State.Inventory, clearScreens, animate);
                        break;
                    }

                    default:
                    {
                        SetState(State.Location, clearScreens, animate);
                        break;
                    }
                }
            }

            _screenLocation.UpdateLocationData();
            _screenMap.UpdateLocationData();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LeaveLocation()
    {
        if(_currentLocation == null)
        {
            return;
        }

        SetState(State.LocationExit);
        _currentLocation = null;

        LevelDirector ld = GameSystems.Instance().GetLevelDirector();
        ld.SetGameState(GameState.InGame);

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public LocationData GetCurrentLocation()
    {
        return _currentLocation;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GoToMap()
    {
        EnterLocation(null);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ClearLocation()
    {
        _currentLocation = null;

        _screenLocation.UpdateLocationData();
        _screenMap.UpdateLocationData();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetItemShowcaseCard(PlayerCardData cardData, Action callback = null)
    {
        FreeRoamCameraTarget target = GameSystems.Instance().GetPlayerCharacter().GetFreeRoamCameraTarget();
        target.SetModuleFreeze(true);

        ItemData itemData = cardData.item;
        PlayerCard primaryCard = ItemPrimaryCard.instance._template;
        ItemData originalItem = primaryCard.data.item;
        primaryCard._cardObject.SetCardDataInstance(cardData);

        SetItemShowcaseData(itemData, () => {
            primaryCard._cardObject.SetCardDataInstance(originalItem.itemCards[0]);
            ItemPrimaryCard.instance.gameObject.SetActive(originalItem.itemSet > 0);
            ItemPrimaryCard.instance.UpdateAppearance();

            if(callback != null) { callback(); }
        });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetItemShowcaseData(ItemData itemData, Action callback = null, bool clearScreens = true)
    {
        SetState(MainMenu.State.ItemShowcase, clearScreens);

        FreeRoamCameraTarget target = GameSystems.Instance().GetPlayerCharacter().GetFreeRoamCameraTarget();
        target.SetModuleFreeze(true);

        _screenItemShowcase.ShowcaseItem(itemData, callback);

        GameSystems.Instance().GetInputSystem().enablePause = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StopItemShowcase()
    {
        FreeRoamCameraTarget target = GameSystems.Instance().GetPlayerCharacter().GetFreeRoamCameraTarget();
        target.StopFreeRoamCamera(true);

        _screenItemShowcase.StopItemShowcase();

        GameSystems.Instance().GetInputSystem().enablePause = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PauseGameIfSteamOverlayOn(GameOverlayActivated_t callback)
    {
        bool isActive = (callback.m_bActive == 1);
        if (isActive)
        {
            PauseGame(true);
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha0) && Input.GetKeyDown(KeyCode.S))
        {//Steam'
            GameSystems.Instance().GetUnlockSystem().DebugSteamStats();
        }
            
        if (Application.isPlaying == false)
        {
            return;
        }

        if (_currentActiveMenuScreen != null)
        {
            _currentActiveMenuScreen.Tick(Time.unscaledDeltaTime);
        }

        GameSystems.Instance().GetInputSystem().OnGetMenuInput(Time.unscaledDeltaTime);

        if(_currentState == State.Location)
        {
            FreeRoamCameraTarget target = GameSystems.Instance().GetPlayerCharacter().GetFreeRoamCameraTarget();
            target.SetModuleFreeze(true);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetMenuIcon(Sprite s)
    {
        _menuIcon.sprite = s;
    }

    // Set by the game when it leaves to the title: whether the player came from the in-game menu,
    // and that the title was reached by going back.
    public bool navigatedToInGameMenu;
    public bool backToTitle;

    // Shows the title screen again (after a scene load has put the menu back to the title state).
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LoadTitle(bool clearScreens, bool animate)
    {
        SelectCampaign(MAINQUEST_CAMPAIGN_ID, false);
        SetState(State.Title, clearScreens, animate);
        _screenTitle.Enable();
    }

    // Shows or hides the menu's heads-up elements: the resources display, the menu icon and the back button.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ToggleHud(bool visible)
    {
        if (_resourcesDisplay != null)
            _resourcesDisplay.gameObject.SetActive(visible);
        if (_menuIcon != null)
            _menuIcon.gameObject.SetActive(visible);
        if (_backButton != null)
            _backButton.SetActive(visible);
    }

    // Tells the platform (Steam rich presence) which menu the player is in.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdatePlatformRichPresence(int updateCount)
    {
        SteamFriends.SetRichPresence("steam_display", "#Menu_" + _currentState);
    }
}
