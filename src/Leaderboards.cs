using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
#if (!UNITY_PS4 && !ZALDATRO_PS4_BUILD)
using Steamworks;
#endif
using UnityEngine.Profiling;

public partial class Leaderboards : MonoBehaviour {
    public GameObject scoreObject;
    public Transform scoreHolderTransform;
    public int simultaneousScoreCount;
    public Image bg;

    public Sprite bgGlobal;
    public Sprite bgFriends;

    public Button startButton;
    public Button leftArrowButton;
    public Button userButton;
    public Button rightArrowButton;
    public Button endButton;
    public Button globalButton;
    public TorvaBexLocalizedText globalButtonTextLocalised;
    public Button friendsButton;
    public TorvaBexLocalizedText friendsButtonTextLocalised;
    
    public GameObject messageHolder;
    public TMPro.TextMeshProUGUI messageText;
    public TorvaBexLocalizedText messageText_Localized;
    public string loadingMessage;
    public string offlineMessage;
    public string errorMessage;
    public string noscoresMessage;
    public string belowInsightLevel;
    public string connectionRequiresInputMessage;

    public string globalButtonMessage;
    public string friendsButtonMessage;

    public bool friendsFilter;
    public bool globalNeonRankings;

    public LevelRush.LevelRushType m_levelRushType;
    public bool m_levelRushIsHeavenRush;

    public List<GameObject> createdScores;
    public bool needsGUIRefresh = false;

    public delegate void LeaderboardStats(bool success, int rankingValue);
    public LeaderboardStats LeaderboardStatsCallback = null;

    public int userRanking = 0;
    public int userFriendRanking = 0;
    public string userName;
    public int highestRanking;

    public int scoreCountGlobal;
    public int scoreCountFriends;

    public LevelData currentLevelData;
    public bool lastSetLevelJustRequestingScores;

    public bool leaderboardsLoaded;
    public bool _connectionRequiresInput;
    public TorvaBexReplacementPair _connectionRequiresInputReplacementPair;

    public List<Button> _activeLeaderboardNavButtons;
    // Public Functions
    // -------------------------------------------------------------------

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Refresh()
    {
        DisplayScores_AsyncMakeRequest(1);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnGUI()
    {
        if(needsGUIRefresh == true)
        {
            LeaderboardRequest request = new LeaderboardRequest(currentLevelData, this, LeaderboardIntegrationSteam.Instance.OnLeaderboardLoaded, m_levelRushType, m_levelRushIsHeavenRush, lastSetLevelJustRequestingScores);
            LeaderboardIntegrationSteam.Instance.LoadLeaderboardForLevelAsync(request);
            needsGUIRefresh = false;
        }
    }


    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
        needsGUIRefresh = true;
    }




    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int GetUserRanking()
    {
        return this.userRanking;
    }

    //This should be the rank this player has earned on the leaderboard so far
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetUserRanking(int newRanking)
    {
        this.userRanking = newRanking;
        if (highestRanking <= 0 || this.userRanking < highestRanking)
        {
            highestRanking = this.userRanking;
            Debug.Log($"New highest ranking: {highestRanking}");
            ScoreData achievementScore = LeaderboardIntegrationDebug.GetScoreDataForGlobalRank(userRanking, friendsOnly:false);
            if(achievementScore != null && achievementScore._userScore == true)
            {
                Debug.Log("New leaderboard achievement, uploading...");
                LeaderboardMonitor.Instance.OnScoreStateChanged(achievementScore);
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    public void SetFriendUserRanking(int newRanking)
    {
        this.userFriendRanking = newRanking;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetUsername(string newName)
    {
        this.userName = newName;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int GetScoreCountGlobal()
    {
        return scoreCountGlobal;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetScoreCountGlobal(int newCount)
    {
        scoreCountGlobal = newCount;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int GetScoreCountFriends()
    {
        return scoreCountFriends;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetScoreCountFriends(int newCount)
    {
        scoreCountFriends = newCount;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetLeaderboardStatsCallback(LeaderboardStats newCallback)
    {
        LeaderboardStatsCallback = newCallback;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool GetUsername(out string userName)
    {

        userName = this.userName;
        bool succsss = (userName != null) && (userName.Length > 0);

        return succsss;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetModeLevelRush(LevelRush.LevelRushType levelRushType, bool justRequestingScores, bool heavenRush, bool isResultOfConnectionInput = false)
    {
        DisableAllButtons();
        ClearScores();

        if (isResultOfConnectionInput)
        {
            _connectionRequiresInput = false;
            _connectionRequiresInputReplacementPair.text = "";
        }
        else if (AppGlobals.Instance.InputMethodState == InputMethod.INVALID)
        {
            _connectionRequiresInput = true;
            _connectionRequiresInputReplacementPair.text = "";
        }
        else if(AppGlobals.Instance.InputMethodState == InputMethod.Keyboard)
        {
            _connectionRequiresInput = true;
            _connectionRequiresInputReplacementPair.text = AppGlobals.Instance.GetKeyboardActionName(AppGlobals.KeybindActions.KEYBIND_ACTION_LEADERBOARD_PANEL_TOGGLE);
        }
        else if (AppGlobals.Instance.InputMethodState == InputMethod.Controller)
        {
            _connectionRequiresInput = true;
            _connectionRequiresInputReplacementPair.text = AppGlobals.Instance.GetControllerActionName(AppGlobals.ControllerAction.Y);
        }

        if (justRequestingScores == false)
        {
            ShowMessage(loadingMessage);
        }

        lastSetLevelJustRequestingScores = justRequestingScores;
        currentLevelData = LevelRush.Instance.GetTargetLevelData();

        if (currentLevelData == null)
        {
            return;
        }

        m_levelRushType = levelRushType;
        m_levelRushIsHeavenRush = heavenRush;

        LeaderboardRequest request = new LeaderboardRequest();
        request = new LeaderboardRequest(currentLevelData, this, LeaderboardIntegrationSteam.Instance.OnLeaderboardLoaded, m_levelRushType, m_levelRushIsHeavenRush, justRequestingScores);

        LeaderboardIntegrationSteam.Instance.LoadLeaderboardForLevelAsync(request);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnLeaderboard_LevelRush_Uploaded(bool result, bool offline = false)
    {
        if (LevelRush.Instance.CurrentLevelRushExists() == false && HeavenRushManager.Instance.CurrentHeavenRushExists() == false)
        {
            Debug.LogError("Failed to Upload Level Rush Score because CurrentLevelRushExists is false!");
        }

        int currentTimeMS = 0;

        if (m_levelRushIsHeavenRush)
        {
            currentTimeMS = LevelRush.Instance.CalculateCurrentIntegerTime();
        }
        else
        {
            currentTimeMS = LevelRush.Instance.calculatedCurrentIntegerTimeMS;
        }

        int totalPenaltyMS = LevelRush.Instance.accumulatedPenaltyTime;

        if (m_levelRushIsHeavenRush ==  true)
        {
            totalPenaltyMS += (LevelRush.Instance.currentLevelRushDeaths * HeavenRushManager.Instance.MS_HEAVEN_RUSH_DEATH_PENALTIES);
        }
        else
        {
            totalPenaltyMS += (LevelRush.Instance.currentLevelRushDeaths * LevelRush.Instance.MS_DEATH_PENALTY);
        }

        int levelTimeMS = currentTimeMS - totalPenaltyMS;

        if (IngameUI.Instance && ModifierManager.Instance && ModifierManager.Instance.IsAnyModifierActive())
        {
            if(ModifierManager.Instance.IsMalusModifierActive())
            {
                IngameUI.Instance.SetValueText("CAUGHT_IN_PEACETIME_RUSH","Sheltered", UIAnimatorHelper.ManualStyle.UI);
            }
            else
            {
                if(ModifierManager.Instance.IsBonusModifierActive())
                {
                    IngameUI.Instance.SetValueText("OUT_OF_PEACETIME_RUSH","Tethered", UIAnimatorHelper.ManualStyle.UI);
                }
                else
                {
                    IngameUI.Instance.SetValueText("FOG_HINTS_OVERWRITE","Misted", UIAnimatorHelper.ManualStyle.UI);
                }
            }
        }

        if (result == true)
        {
            
        }
        else if(offline == true)
        {
            ShowMessage(offlineMessage);
        }
        else
        {
            ShowMessage(errorMessage);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetModeGlobalNeonScore(bool isResultOfConnectionInput = false)
    {
        DisableAllButtons();
        ClearScores();
        if (isResultOfConnectionInput == true)
        {
            globalNeonRankings = true;
            _connectionRequiresInput = false;
            _connectionRequiresInputReplacementPair.text = "";
        }
        else if (AppGlobals.Instance.InputMethodState == InputMethod.INVALID)
        {
            _connectionRequiresInput = true;
            _connectionRequiresInputReplacementPair.text = "";
        }
        else if (AppGlobals.Instance.InputMethodState == InputMethod.Keyboard)
        {
            _connectionRequiresInput = true;
            _connectionRequiresInputReplacementPair.text = AppGlobals.Instance.GetKeyboardActionName(AppGlobals.KeybindActions.KEYBIND_ACTION_LEADERBOARD_PANEL_TOGGLE);
        }
        else if (AppGlobals.Instance.InputMethodState == InputMethod.Controller)
        {
            _connectionRequiresInput = true;
            _connectionRequiresInputReplacementPair.text = AppGlobals.Instance.GetControllerActionName(AppGlobals.ControllerAction.Y);
        }

        // No level and no rush: the request loads the global neon board.
        LeaderboardRequest request = new LeaderboardRequest(null, this, LeaderboardIntegrationSteam.Instance.OnLeaderboardLoaded, LevelRush.LevelRushType.None, false, false);
        LeaderboardIntegrationSteam.Instance.LoadLeaderboardForLevelAsync(request);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnLeaderboard_NeonRanking_Uploaded(bool result, bool offline = false)
    {
        if (result == true)
        {
        }
        else if (offline == true)
        {
        }
        else
        {
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetLevel(LevelData newData, bool justRequestingScores, bool isResultOfConnectionInput = false)
    {

        if (isResultOfConnectionInput)
        {
            _connectionRequiresInput = false;
            _connectionRequiresInputReplacementPair.text = "";
        }
        else if (AppGlobals.Instance.InputMethodState == InputMethod.INVALID)
        {
            _connectionRequiresInput = true;
            _connectionRequiresInputReplacementPair.text = "";
        }
        else if (AppGlobals.Instance.InputMethodState == InputMethod.Keyboard)
        {
            _connectionRequiresInput = true;
            _connectionRequiresInputReplacementPair.text = AppGlobals.Instance.GetKeyboardActionName(AppGlobals.KeybindActions.KEYBIND_ACTION_LEADERBOARD_PANEL_TOGGLE);
        }
        else if (AppGlobals.Instance.InputMethodState == InputMethod.Controller)
        {
            _connectionRequiresInput = true;
            _connectionRequiresInputReplacementPair.text = AppGlobals.Instance.GetControllerActionName(AppGlobals.ControllerAction.Y);
        }

        DisableAllButtons();
        ClearScores();

        if(justRequestingScores != lastSetLevelJustRequestingScores)
        {
            Debug.LogError("Mismatch in SetLevels!");
        }

        
        
        if (justRequestingScores == false)
        {
            ShowMessage(loadingMessage);
        }

        lastSetLevelJustRequestingScores = justRequestingScores;
        currentLevelData = newData;

        if(newData == null)
        {
            return;
        }

        LeaderboardRequest request = new LeaderboardRequest();
        request._levelData = newData;
        request._leaderboardsRef = this;
        request._newCallback = LeaderboardIntegrationSteam.Instance.OnLeaderboardLoaded;
        request._levelRushType = LevelRush.LevelRushType.NONE;
        request._heavenRush = false;

        LeaderboardIntegrationSteam.Instance.LoadLeaderboardForLevelAsync(request);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnLeaderboardUploaded(bool result, bool offline = false) {
        if(result == true)
        {
            if (messageHolder.activeSelf == true)
            {
                DisplayNearbyScores2();
            }
        }
        else if(offline == true)
        {
            ShowMessage(offlineMessage);
        }
        else
        {
            ShowMessage(errorMessage);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnLeaderboardFound(bool result, bool offline = false)
    {
        if(result == true)
        {
            DisplayScores_AsyncMakeRequest(startRank: 1);
        }
        else if (offline == true)
        {
            ShowMessage(offlineMessage);
        }
        else
        {
            ShowMessage(errorMessage);
        }
    }

    // Scores creation and display
    // -------------------------------------------------------------------

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DisplayNearbyScores2()
    {
        if (LeaderboardIntegrationSteam.Instance.GetLeaderboardState() != LeaderboardState.LEADERBOARD_READY)
        {
            Debug.LogWarning($"LeaderboardState is {LeaderboardIntegrationSteam.Instance.GetLeaderboardState()}");
            return;
        }

        DisplayScores_AsyncMakeRequest(this.userRanking);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DisplayScores_AsyncMakeRequest(int startRank)
    {
        if(LeaderboardIntegrationSteam.Instance.GetLeaderboardState() != LeaderboardState.LEADERBOARD_READY)
        {
            return;
        }

        uint downloadCount = (uint)simultaneousScoreCount;
        int endRank = (int)downloadCount - 1;
        if (friendsFilter == true)
        {
            endRank = scoreCountFriends;
        }
        else if(globalNeonRankings == true)
        {
            endRank = (int)downloadCount;
        }
        else
        {
            endRank = scoreCountGlobal;
        }

        if (startRank >= endRank)
        {
            startRank = endRank;
        }

        if(startRank < 1)
        {
            startRank = 1;
        }

        LeaderboardIntegrationSteam.Instance.DownloadScores_AsyncMakeRequests(startRank, OnAllScoresDownloaded);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DisplayScores_AsyncRecieve(ScoreData[] scoreDatas, bool atleastOneEntry = true)
    {
        UpdateFilterButtons();
        EnableSelectedLeaderboardButtons();
        UpdateUserInformation();

        foreach (var item in createdScores)
        {
            if (item == null)
                continue;
            Destroy(item);
        }
        createdScores = new List<GameObject>();

        if (atleastOneEntry == true)
        {
            LeaderboardsUI.Instance.leaderboardHeader.Setup(atleastOneEntry, friendsFilter);

            int _userOffsetIndex = 0;
            for(int i = 0;i < scoreDatas.Length;i++)
            {
                var item = scoreDatas[i];
                if (item._userScore)
                    _userOffsetIndex = 1;
                GameObject newScore = Instantiate(scoreObject, scoreHolderTransform);
                newScore.transform.localScale = new Vector3(1f, 1f, 1f);

                createdScores.Add(newScore);

                var scoreData = item.Setup();

                LeaderboardScore scoreDataUI = newScore.GetComponent<LeaderboardScore>();
                if (friendsFilter == true)
                {
                    scoreDataUI.Setup(scoreData, highestRanking, userRanking, m_levelRushType != LevelRush.LevelRushType.NONE, newScore:true, displayConversion: m_levelRushIsHeavenRush, skipNewScoreInitalDelay:lastSetLevelJustRequestingScores);
                }
                else
                {
                    scoreDataUI.Setup(scoreData, highestRanking, userRanking,m_levelRushType != LevelRush.LevelRushType.NONE, newScore:true, displayConversion: m_levelRushIsHeavenRush, skipNewScoreInitalDelay:lastSetLevelJustRequestingScores);
                }

            }
            Canvas.ForceUpdateCanvases();
            LeaderboardsUI.Instance.userScorePityButton.OverrideHoveredChild(_userOffsetIndex);
        }
        else
        {
            LeaderboardsUI.Instance.leaderboardHeader.Setup(atleastOneEntry, friendsFilter);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnLeaderboardLoaded(bool result, bool offline = false)
    {
        if (IngameUI.Instance.neonExposureUI.IsNeonRankingPanelActive() == true)
        {
            ShowMessage($"CONNECT_TO_PERIPHERAL_NEON_FLAG");
            return;
        }

        if (result == false)
            LeaderboardStatsCallback?.Invoke(false, 0);
        if (result == true)
        {
            DisplayScores_AsyncMakeRequest(startRank: 1);
        }
        else if(offline == true)
        {
            ShowMessage("INTERNET_UNAVAILABLE_RANKING_FLAG");
        }
        else
        {
            ShowMessage("CONNECT_TO_PERIPHERAL_RANKING_FLAG");
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void ShowMessage(string message)
    {

        messageHolder.SetActive(true);
        scoreHolderTransform.gameObject.SetActive(false);

        if (message == null)
        {
            messageText.text = "";
        }
        else
        {
            messageText_Localized.SetKey(message);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void ShowMessage(string message, params TorvaBexReplacementPair[] replacementPairs)
    {
        messageHolder.SetActive(true);
        scoreHolderTransform.gameObject.SetActive(false);

        if (message == null)
        {
            messageText.text = "";
        }
        else
        {
            messageText_Localized.SetKey(message, replacementPairs);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void HideMessage()
    {
        messageHolder.SetActive(false);
        scoreHolderTransform.gameObject.SetActive(true);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string GetLeaderboardNameForLevelData(LevelData dataRef)
    {
        string levelNameFiltered = dataRef.levelDisplayName.ToLower();

        levelNameFiltered = levelNameFiltered.Replace(" ", "");
        levelNameFiltered = levelNameFiltered.Replace("-", "");
        levelNameFiltered = levelNameFiltered.Replace(":", "_");

        string leaderboardPrefix = "Leaderboard_";

        return leaderboardPrefix + levelNameFiltered;
    }

    // Button callbacks and related updating
    // -------------------------------------------------------------------

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnGlobalButtonPressed()
    {
        friendsFilter = false;

        if(m_levelRushType != LevelRush.LevelRushType.NONE)
        {
            SetModeLevelRush(m_levelRushType, lastSetLevelJustRequestingScores, m_levelRushIsHeavenRush);
        }
        else if(globalNeonRankings == true)
        {
            SetModeGlobalNeonScore();
        }
        else
        {
            SetLevel(currentLevelData, lastSetLevelJustRequestingScores);
            
        }
        
    }


    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    public void OnFriendsButtonPressed()
    {
        friendsFilter = true;
        DisableAllButtons();
        ClearScores();

        ShowMessage(loadingMessage);

        LeaderboardRequest request = new LeaderboardRequest(currentLevelData, this, LeaderboardIntegrationSteam.Instance.OnLeaderboardLoaded, m_levelRushType, m_levelRushIsHeavenRush, lastSetLevelJustRequestingScores);
        

        LeaderboardIntegrationSteam.Instance.LoadLeaderboardForLevelAsync(request);

    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    public void OnLeftArrowPressed()
    {
        int targetRank = (int)(friendsFilter ? LeaderboardIntegrationSteam.Instance.friendScoreEntries : LeaderboardIntegrationSteam.Instance.scoreEntries)[0]._ranking;
        if (targetRank <= 1)
        {
            return;
        }
        
        if (targetRank - simultaneousScoreCount <= 2)
        {
            DisplayScores_AsyncMakeRequest(startRank: 1);
        }
        else
        {
            DisplayScores_AsyncMakeRequest(startRank: targetRank - simultaneousScoreCount);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    public void OnRightArrowPressed()
    {
        int targetRank = (int)(friendsFilter ? LeaderboardIntegrationSteam.Instance.friendScoreEntries : LeaderboardIntegrationSteam.Instance.scoreEntries)[0]._ranking;
        var ranking = scoreCountGlobal;
        if (friendsFilter == true)
            ranking = scoreCountFriends;

        if( targetRank +  simultaneousScoreCount >= ranking)
        {
            return;
        }

        DisplayScores_AsyncMakeRequest(startRank: targetRank + simultaneousScoreCount);
    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUserButtonPressed()
    {
        if (friendsFilter == true)
        {
            if (GetScoreDataAtRank(userFriendRanking) == null)
            {
                Debug.LogWarning($"Friends userFriendRanking was requested and was NOT found. userFriendRanking: {userFriendRanking} DEFAULTING TO DIVE TOWARDS TOP 5");
                DisplayScores_AsyncMakeRequest(startRank: Mathf.Max( 1, (highestRanking-2)));
                return;
            }
            Debug.LogWarning($"Friends userFriendRanking was requested and was found. userFriendRanking: {userFriendRanking}");
            DisplayScores_AsyncMakeRequest(startRank: userFriendRanking);

        }
        else
        {
            if (GetScoreDataAtRank(userRanking) == null)
            {
                Debug.LogWarning($"Global userRanking was requested and was NOT found. userRanking: {userRanking} DEFAULTING TO DIVE TOWARDS TOP 5");
                DisplayScores_AsyncMakeRequest(startRank: Mathf.Max( 1, (highestRanking-2)));
                return;
            }
            Debug.LogWarning($"Global userRanking was requested and was found. userRanking: {userRanking}");
            DisplayScores_AsyncMakeRequest(startRank: userRanking);

        }
    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    public void OnFirstPageButtonPressed()
    {
        DisplayScores_AsyncMakeRequest(startRank: 1);
    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    public void OnLastPageButtonPressed()
    {
        var ranking = scoreCountGlobal;
        if (friendsFilter == true)
            ranking = scoreCountFriends;

        DisplayScores_AsyncMakeRequest(startRank: Mathf.Max(1,ranking - simultaneousScoreCount + 1));

    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    public void OnConnectToLeaderboardsPressed()
    {

        if (currentLevelData == null && LevelRush.Instance.CurrentLevelRushExists() == false && ScoreAttack.Instance.CurrentScoreAttackExists() == false && HeavenRushManager.Instance.CurrentHeavenRushExists() == false)
        {
            Debug.Log("SHOW connectionRequiresInputMessage");
            ShowMessage(connectionRequiresInputMessage);
        }
        else if (globalNeonRankings == true)
        {
            SetModeGlobalNeonScore(isResultOfConnectionInput:true);
        }
        else if (m_levelRushType != LevelRush.LevelRushType.NONE)
        {
            SetModeLevelRush(m_levelRushType, lastSetLevelJustRequestingScores, m_levelRushIsHeavenRush, isResultOfConnectionInput: true);
        }
        else
            SetLevel(currentLevelData, lastSetLevelJustRequestingScores, isResultOfConnectionInput:true);
    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    public ScoreData GetScoreDataAtRank(int ranking)
    {
        var searching = LeaderboardIntegrationSteam.Instance.scoreEntries;
        if (friendsFilter == true)
            searching = LeaderboardIntegrationSteam.Instance.friendScoreEntries;

        if (searching != null)
        {
            foreach(var item in searching)
            {
                if(item._ranking == ranking)
                {
                    return item;
                }
            }
        }
        return null;
    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateButtons()
    {
        int rank = (globalNeonRankings == true || m_levelRushType != LevelRush.LevelRushType.NONE) ? highestRanking : userRanking;
        ScoreData userScoreData = GetScoreDataAtRank(rank);

        if (userScoreData != null)
        {
            userButton.interactable = true;
        }
        RefreshButtonNavigation();
    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    public void RefreshButtonNavigation()
    {
        if (_activeLeaderboardNavButtons == null)
        {
            return;
        }

        List<Button> activeButtonSelectables = new List<Button>();
        
        for(int i = 0;i < _activeLeaderboardNavButtons.Count;i++)
        {
            if(_activeLeaderboardNavButtons[i].interactable == true)
            {
                activeButtonSelectables.Add(_activeLeaderboardNavButtons[i]);

            }
        }

        SelectableHelper.UpdateHorizontalSelectableNavigation(activeButtonSelectables);
    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateFilterButtons()
    {
        globalButton.gameObject.SetActive(true);
        friendsButton.gameObject.SetActive(true);
        globalButton.interactable = true;
        friendsButton.interactable = true;

        Color globalSelectedColor = globalButton.colors.selectedColor;
        Color friendSelectedColor = friendsButton.colors.selectedColor;

        var navigation = globalButton.navigation;
        navigation.mode = Navigation.Mode.Explicit;
        navigation.selectOnRight = friendsButton;

        globalButton.navigation = navigation;

        navigation = friendsButton.navigation;
        navigation.mode = Navigation.Mode.Explicit;
        navigation.selectOnLeft = globalButton;

        friendsButton.navigation = navigation;

        if (friendsFilter == true)
        {
            bg.sprite = bgFriends;
            friendsButton.gameObject.SetActive(false);
        }
        else
        {
            bg.sprite = bgGlobal;
            globalButton.gameObject.SetActive(false);
        }

        globalButton.colors = friendsButton.colors;
    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    public void DisableAllButtons(bool disableModeTabs = true)
    {
        startButton.interactable = false;
        leftArrowButton.interactable = false;
        userButton.interactable = false;
        rightArrowButton.interactable = false;
        endButton.interactable = false;
        globalButton.interactable = false;
        friendsButton.interactable = false;

        if (disableModeTabs == true)
        {
            LeaderboardsUI.Instance.rushTab.SetSelectedState(SelectedState.Disabled);
            LeaderboardsUI.Instance.neonTab.SetSelectedState(SelectedState.Disabled);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    public void ClearScores()
    {
        foreach (var item in createdScores)
        {
            Destroy(item);
        }
        createdScores = new List<GameObject>();

        var children = new List < GameObject >();
        foreach (Transform child in scoreHolderTransform) children.Add(child.gameObject);
        children.ForEach(child => Destroy(child));
    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        if (_connectionRequiresInput == true)
        {
            if (_connectionRequiresInputReplacementPair == null)
            {
                ShowMessage(connectionRequiresInputMessage);
            }
            else
            {
                ShowMessage(connectionRequiresInputMessage, _connectionRequiresInputReplacementPair);
            }
        }
    }
}
