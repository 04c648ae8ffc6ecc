/*
 * Drives the game's Steam leaderboards through static state shared by every call. A setup or
 * upload call first resets the shared flags and entry handles, then finds the named board and
 * chains Steam call results. For a level, a level rush or a global ranking, setup first fetches
 * the player's own entry around the user. If that entry exists, a global range and the friends
 * list download in parallel, and whichever callback lands second calls OnLoadComplete2(true).
 * Uploads find or create an ascending millisecond board, send a score with one detail int, then
 * download friends scores. ProcessNextRequest holds a queued request until loadingLeaderboard
 * clears.
 */
using System.Collections;
using UnityEngine;
using Steamworks;

#pragma warning disable 0162

public partial class LeaderboardIntegrationSteam
{
    //
    // Delegates

    public delegate void LeaderboardLoadedCallback(bool result, bool offline = false);

    //
    // Static Fields

    // functional members
    public static LeaderboardLoadedCallback onLeaderboardLoadingCompleteCallback = null;
    /// <summary>
    /// Set true once a score upload is sent, and cleared by OnLoadComplete2. ProcessNextRequest
    /// waits on it before it runs a queued request.
    /// </summary>
    public static bool loadingLeaderboard = false;
    public static Coroutine currentRequestRoutine = null;
    /// <summary>
    /// Only one request waits at a time; ProcessNextRequest consumes it and clears it.
    /// </summary>
    public static LeaderboardRequest? nextRequest = null;
    /// <summary>
    /// Null for level rush and global ranking boards. For per-level boards, GetLevelScoreData and
    /// GetLevelScoreUploadData read the medal targets and level ID from it.
    /// </summary>
    public static LevelData currentLevelData = null;
    /// <summary>
    /// Selects global-ranking decoding and upload data and is passed on to DownloadEntries.
    /// Wherever it and m_levelRushType both matter, this flag is checked first.
    /// </summary>
    public static bool globalNeonRankingsRequest = false;
    /// <summary>
    /// Any value above None sends score decoding, uploads and global downloads down the level rush
    /// paths.
    /// </summary>
    public static LevelRush.LevelRushType m_levelRushType = LevelRush.LevelRushType.None;
    public static bool m_levelRushHeaven = false;

    // state
    public static bool globalScoresLoaded = false;
    public static bool friendsScoresLoaded = false;
    /// <summary>
    /// Set by OnLeaderboardScoreDownloadGlobalResult2 to a value from 25 up to just under 50, but
    /// only when the player's rank is known and close to the page. Otherwise it keeps the 0 it gets
    /// at setup.
    /// </summary>
    public static float neededRequestDifferential = 0f;
    public static float lastRequestTime = 0f;
    /// <summary>
    /// -1 means the player's global rank is unknown. It is set from the around-user lookup and
    /// refreshed when the player appears in a downloaded global page.
    /// </summary>
    public static int previousUserRanking = -1;

    /// <summary>
    /// The difficulty's offset from Easy is appended to this name, so Easy reads the board
    /// "GN_GNA0".
    /// </summary>
    public static string globalNeonRankingsLeaderboardName = "GN_GNA";


    /// <summary>
    /// Indexed by the LevelRushType value minus one, so a type with value 1 reads element 0. The
    /// order here must follow the rush types that come after None.
    /// </summary>
    public static string[] levelRushLeaderboardNames = { "LR_15Up", "LR_30Up", "LR_45Up", "LR_60Up", "LR_75Up" };
    public static string noLivesLevelRushLeaderboardName = "LR_NLR";


    /// <summary>
    /// Handle of the board found most recently. The find callbacks set it, and every later download
    /// and upload uses it.
    /// </summary>
    public static Steamworks.SteamLeaderboard_t currentLeaderboard = new SteamLeaderboard_t();
    /// <summary>
    /// Handles to the last downloaded global and friends pages. Each new setup resets them to empty
    /// handles, so a previous board's page is not read.
    /// </summary>
    public static Steamworks.SteamLeaderboardEntries_t currentLeaderboardEntriesGlobal = new SteamLeaderboardEntries_t();
    public static Steamworks.SteamLeaderboardEntries_t currentLeaderboardEntriesFriends = new SteamLeaderboardEntries_t();
    /// <summary>
    /// These live in static fields so that each pending Steam call result stays referenced until
    /// its callback runs.
    /// </summary>
    public static Steamworks.CallResult<LeaderboardScoresDownloaded_t> leaderboardScoreDownloadFriendsResult;
    public static Steamworks.CallResult<LeaderboardScoresDownloaded_t> userRankingFoundIntialLevelSetupResult;
    public static Steamworks.CallResult<LeaderboardFindResult_t> foundLevelLeaderboardForInitalLevelSetupResult;
    public static Steamworks.CallResult<LeaderboardScoresDownloaded_t> leaderboardScoreDownloadGlobalResult2;
    public static Steamworks.CallResult<LeaderboardFindResult_t> findLeaderboardForUpload;
    public static Steamworks.CallResult<LeaderboardScoreUploaded_t> leaderboardScoreUploadedResult2;

    // level rush steam leaderboards
    public static Steamworks.CallResult<LeaderboardScoresDownloaded_t> levelrush_LeaderboardScoreDownloadFriendsResult;
    public static Steamworks.CallResult<LeaderboardScoresDownloaded_t> levelrush_UserRankingFoundIntialLevelSetupResult;
    public static Steamworks.CallResult<LeaderboardFindResult_t> levelrush_FoundLevelLeaderboardForInitalLevelSetupResult;
    public static Steamworks.CallResult<LeaderboardScoresDownloaded_t> levelrush_LeaderboardScoreDownloadGlobalResult2;

    public static bool initialized = false;
    /// <summary>
    /// The UI that receives board states and errors. Every use in this class checks it for null,
    /// and SetLeaderboardNull clears it.
    /// </summary>
    public static Leaderboards leaderboardsRef = null;

	//
	// Static Methods

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void Initialize()
    {
        initialized = true;
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void ClearAllScores()
    {
        // Forgets the downloaded entries and the player's rank: the next load starts afresh.
        Instance.scoreEntries.Clear();
        Instance.friendScoreEntries.Clear();
        currentLeaderboardEntriesGlobal = new SteamLeaderboardEntries_t();
        currentLeaderboardEntriesFriends = new SteamLeaderboardEntries_t();
        globalScoresLoaded = false;
        friendsScoresLoaded = false;
        previousUserRanking = -1;
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool GetUsername(out string userName)
    {
		// Returns false only when Steam hands back a null persona name.
		userName = SteamFriends.GetPersonaName();
        return userName != null;
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static ScoreData GetScoreDataAtGlobalRank(int globalRank, bool friendsOnly, bool globalNeonRanking)
    {
        // Reads one entry from the last downloaded page. The index is a position within that page,
        // not a global rank, and a failed read returns null. The entry's single detail int comes
        // back in scores[0] and feeds the rush and global decoders.
        ScoreData scoreData = new ScoreData();

        LeaderboardEntry_t leaderboardEntry;
        int[] scores = new int[1];

        if (friendsOnly)
        {
            if (!SteamUserStats.GetDownloadedLeaderboardEntry(currentLeaderboardEntriesFriends, globalRank, out leaderboardEntry, scores, scores.Length))
            {
                return null;
            }

            leaderboardEntry.m_nGlobalRank = -1;
            scoreData._username = SteamFriends.GetFriendPersonaName(leaderboardEntry.m_steamIDUser);
        }
        else
        {
            if (!SteamUserStats.GetDownloadedLeaderboardEntry(currentLeaderboardEntriesGlobal, globalRank, out leaderboardEntry, scores, scores.Length))
            {
                return null;
            }

            // The entry should line up with pageStartRank plus its index; for example, start 1 and
            // index 3 expects rank 4. A mismatch is only logged, and the entry is still used.
            if (leaderboardEntry.m_nGlobalRank != pageStartRank + globalRank)
            {
                Debug.Log("LEADERBOARD DATA NOT CORRECT!");
            }

            string displayText = SteamFriends.GetFriendPersonaName(leaderboardEntry.m_steamIDUser);

            scoreData._username = displayText;
        }

        int score = leaderboardEntry.m_nScore;

        scoreData.score = score;

        // Decoding priority: the global-ranking flag wins, then any level rush type, and otherwise
        // per-level data with a medal.
        if (globalNeonRanking)
        {
            LeaderboardScoreCalculation.GetGlobalNeonScoreData(score, scores[0], out var time);
            scoreData._scoreValueMilliseconds = time;
        }
        else
        {
            if (m_levelRushType > LevelRush.LevelRushType.None)
            {
                LeaderboardScoreCalculation.GetLevelRushScoreData(score, scores[0], out var time);
                scoreData._scoreValueMilliseconds = time;
            }
            else
            {
                // This is the only path that sets a medal. It needs currentLevelData, which
                // SetupLeaderboardForLevel or UploadScore sets.
                LeaderboardScoreCalculation.GetLevelScoreData(score, currentLevelData, out var time, out var medalAchieved);
                scoreData._scoreValueMilliseconds = time;
                scoreData._medalValue = medalAchieved;
            }
        }

        return scoreData;
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void SetupLeaderboardForLevelRush(Leaderboards newRef, LevelRush.LevelRushType levelRushType, bool heavenRush, LeaderboardLoadedCallback newCallback = null)
    {
        // Clears the previous request's mode, handles and flags before the new find, so this
        // setup's callbacks start from a blank state.
        globalNeonRankingsRequest = false;
        currentLevelData = null;
        m_levelRushType = levelRushType;
        m_levelRushHeaven = heavenRush;

        currentLeaderboardEntriesGlobal = new SteamLeaderboardEntries_t();
        currentLeaderboardEntriesFriends = new SteamLeaderboardEntries_t();
        onLeaderboardLoadingCompleteCallback = newCallback;

        globalScoresLoaded = false;
        friendsScoresLoaded = false;
        neededRequestDifferential = 0f;
        lastRequestTime = 0f;
        previousUserRanking = -1;

        leaderboardsRef = newRef;

        RunManager runManager = RunManager.Instance;
        if (runManager != null)
        {
            LevelRush currentLevelRush = runManager.currentLevelRush;
			// For a normal rush, the running rush's type replaces the stored m_levelRushType. The
			// board name and level count below still use the levelRushType parameter.
			if (!m_levelRushHeaven) { m_levelRushType = currentLevelRush.type; }

            LevelRushSetupData levelRushSetupData = null;
            if (!heavenRush)
            {
                levelRushSetupData = currentLevelRush.setupData;
            }
            else
            {
                levelRushSetupData = currentLevelRush.heavenSetupData;
            }
            // Nothing is requested and no callback fires when the setup data disables leaderboards
            // or when RunManager is missing.
            if (levelRushSetupData.enableLeaderboards)
            {
                // The type's enum value minus one picks the board name, and the matching level
                // count comes from the chain below. Any type not listed there gives a count of 0.
                string boardName = levelRushLeaderboardNames[(int)(levelRushType - 1)];
                int numberOfLevelsInBoard =
                    (levelRushType == LevelRush.LevelRushType.Lkg15_Levels) ? 15 :
                    (levelRushType == LevelRush.LevelRushType.Lkg30_Levels) ? 30 :
                    (levelRushType == LevelRush.LevelRushType.Lkg45_Levels) ? 45 :
                    (levelRushType == LevelRush.LevelRushType.Lkg60_Levels) ? 60 :
                    (levelRushType == LevelRush.LevelRushType.Lkg75_Levels) ? 75 : 0;
                UIManager uIManager = UIManager.Instance;
                if (uIManager != null)
                {
                    // Once the player has completed at least as many rush levels as the board
                    // covers, the board shows its default state. For example, 12 of 15 completed
                    // shows the ranking state instead.
                    bool withinRange = runManager.numCurrentLevelRushLevelsCompleted >= numberOfLevelsInBoard;
                    if (leaderboardsRef != null)
                    {
                        leaderboardsRef.SetLevelBoardState(withinRange ? "Default" : "ShowRanking", null, 0);
                    }
                }

                // The found board goes to OnFoundLevelLeaderboardForInitalLevelSetup, which then
                // starts the around-user lookup.
                foundLevelLeaderboardForInitalLevelSetupResult = Networking.Leaderboard_findLeaderboard(boardName, out currentLeaderboard, OnFoundLevelLeaderboardForInitalLevelSetup);
            }
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void SetupLeaderboardForGlobalRankings(Leaderboards newRef, LeaderboardLoadedCallback newCallback = null)
    {
        // Only Easy through Hard have global boards. Any other value reports failure through
        // whatever callback is already stored, because newCallback has not been assigned yet at
        // this point.
        if (MainModeSelectScreen.SelectedDifficulty == null || MainModeSelectScreen.SelectedDifficulty < MainModeSelectScreen.DifficultyMode.Easy
            || MainModeSelectScreen.SelectedDifficulty > MainModeSelectScreen.DifficultyMode.Hard)
        {
            onLeaderboardLoadingCompleteCallback?.Invoke(false, false);
            return;
        }
        // Zero-based offset from Easy, appended to the board name below.
        int globalNeonInt = (int)MainModeSelectScreen.SelectedDifficulty - (int)MainModeSelectScreen.DifficultyMode.Easy;


        globalNeonRankingsRequest = true;
        currentLevelData = null;

        currentLeaderboardEntriesGlobal = new SteamLeaderboardEntries_t();
        currentLeaderboardEntriesFriends = new SteamLeaderboardEntries_t();
        onLeaderboardLoadingCompleteCallback = newCallback;

        globalScoresLoaded = false;
        friendsScoresLoaded = false;
        neededRequestDifferential = 0f;
        lastRequestTime = 0f;
        previousUserRanking = -1;

        leaderboardsRef = newRef;

        string boardName = globalNeonRankingsLeaderboardName + globalNeonInt;
        Networking.Leaderboard_findLeaderboard(boardName, out currentLeaderboard, OnFoundLevelLeaderboardForInitalLevelSetup);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void SetupLeaderboardForLevel(LevelData newData, Leaderboards newRef, LeaderboardLoadedCallback newCallback = null)
    {
        globalNeonRankingsRequest = false;
        currentLevelData = newData;
        var runManager = RunManager.Instance;
        m_levelRushType = LevelRush.LevelRushType.None;
        // In level rush mode the per-level board still applies, but m_levelRushType switches score
        // decoding and global downloads to the rush paths.
        if (runManager.CurrentGameMode == GameMode.LevelRush)
        {
            LevelRush currentLevelRush = runManager.currentLevelRush;
            m_levelRushType = currentLevelRush.type;
        }

        onLeaderboardLoadingCompleteCallback = newCallback;
        leaderboardsRef = newRef;

        currentLeaderboardEntriesGlobal = new SteamLeaderboardEntries_t();
        currentLeaderboardEntriesFriends = new SteamLeaderboardEntries_t();

        globalScoresLoaded = false;
        friendsScoresLoaded = false;
        neededRequestDifferential = 0f;
        lastRequestTime = 0f;
        previousUserRanking = -1;

        string boardName = Leaderboards.GetLeaderboardNameForLevelData(currentLevelData);


        foundLevelLeaderboardForInitalLevelSetupResult = Networking.Leaderboard_findLeaderboard(boardName, out currentLeaderboard, OnFoundLevelLeaderboardForInitalLevelSetup);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void OnFoundLevelLeaderboardForInitalLevelSetup(LeaderboardFindResult_t pCallback, bool bIOFailure)
    {
        // On success, asks for just the player's own entry (around-user, range 0 to 0). On
        // failure, shows the ranking state and reports a failed load.
        if (pCallback.m_bLeaderboardFound == 1)
        {
            currentLeaderboard = pCallback.m_hSteamLeaderboard;

            var steamApiCall = SteamUserStats.DownloadLeaderboardEntries(currentLeaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser, 0, 0);
            userRankingFoundIntialLevelSetupResult = Networking.Leaderboard_downloadLeaderboard(steamApiCall, OnUserRankingFoundIntialLevelSetup);
        }
        else
        {
            Leaderboards leaderboards = leaderboardsRef;
            if (leaderboards != null)
            {
                leaderboards.SetLevelBoardState("ShowRanking", null, 0);
            }

            OnLoadComplete2(false);
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void OnUserRankingFoundIntialLevelSetup(LeaderboardScoresDownloaded_t pCallback, bool bIOFailure)
    {
        // Exactly one entry means the player has a score on this board. With none, the board shows
        // the ranking state and the load ends as failed.
        if (pCallback.m_cEntryCount == 1)
        {
            LeaderboardEntry_t leaderboardEntry;
            int[] scores = new int[1];

            SteamUserStats.GetDownloadedLeaderboardEntry(pCallback.m_hSteamLeaderboardEntries, 0, out leaderboardEntry, scores, scores.Length);

            int globalRank = leaderboardEntry.m_nGlobalRank;

            // Stored before the downloads start, so OnLeaderboardScoreDownloadGlobalResult2 can
            // measure the page's distance from it.
            previousUserRanking = globalRank;

            // The user is on the board: its global and friends entries load next (the second to arrive completes the load).
            DownloadScoresGlobalRange(1, leaderboardsRef != null ? leaderboardsRef.simultaneousScoreCount : 10);
            // Requests the friends list with range 0 to 0; Steam's friends request returns the
            // whole list and ignores the range.
            DownloadEntries(0, 0, true, globalNeonRankingsRequest);
        }
        else
        {
            Leaderboards leaderboards = leaderboardsRef;
            if (leaderboards != null)
            {
                leaderboards.SetLevelBoardState("ShowRanking", null, 0);
            }

            OnLoadComplete2(false);
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void OnLeaderboardScoresFriendsDownloaded(LeaderboardScoresDownloaded_t pCallback, bool bIOFailure)
    {
        // The friends handle is stored whatever the entry count. The load completes here only if
        // the global page has already arrived.
        currentLeaderboardEntriesFriends = pCallback.m_hSteamLeaderboardEntries;
        friendsScoresLoaded = true;

        if (globalScoresLoaded)
        {
            OnLoadComplete2(true);
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void OnLoadComplete2(bool result, bool offline = false)
    {
        // Clears the in-flight flag first so ProcessNextRequest can go on. On failure it then
        // shows the load error, and only after that invokes the callback.
        loadingLeaderboard = false;

        if (result == false)
        {
            var leaderboards = leaderboardsRef;
            if (leaderboards != null)
            {
                leaderboards.ShowLoadError();
            }
        }
        onLeaderboardLoadingCompleteCallback?.Invoke(result, offline);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void DownloadScoresGlobalRange(int rangeMin, int rangeMax)
    {
        // Both bounds are 1-based global ranks, passed straight to Steam.
        DownloadEntries(rangeMin, rangeMax, false, globalNeonRankingsRequest);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void OnLeaderboardScoreDownloadGlobalResult2(LeaderboardScoresDownloaded_t pCallback, bool bIOFailure)
    {
        var numEntriesLoaded = pCallback.m_cEntryCount;

        // For global rankings on Casual, Easy or Medium, an empty page without an I/O failure
        // means nobody has posted yet. The UI then shows the no-entries state, and the load ends
        // as failed.
        if (globalNeonRankingsRequest && (numEntriesLoaded < 10))
        {
            var mdg = MainModeSelectScreen.SelectedDifficulty;
            if (mdg != null)
            {
                MainModeSelectScreen.DifficultyMode difficultyMode = mdg.Value;
                if ((difficultyMode == MainModeSelectScreen.DifficultyMode.Casual
                    || difficultyMode == MainModeSelectScreen.DifficultyMode.Easy
                    || difficultyMode == MainModeSelectScreen.DifficultyMode.Medium)
                && ((numEntriesLoaded == 0) && !bIOFailure))
                {
                    var leaderboards = leaderboardsRef;
                    if (leaderboards != null)
                    {
                        leaderboards.ShowNoEntries();
                    }

                    OnLoadComplete2(false);
                    return;
                }
            }
        }

        currentLeaderboardEntriesGlobal = pCallback.m_hSteamLeaderboardEntries;

        // Scans the page for the player's own entry, so a player inside the downloaded range gets
        // their exact rank from this page.
        for (int i = 0; i < pCallback.m_cEntryCount; i++)
        {
            LeaderboardEntry_t leaderboardEntry;
            int[] steamScores = new int[1];
            SteamUserStats.GetDownloadedLeaderboardEntry(pCallback.m_hSteamLeaderboardEntries, i, out leaderboardEntry, steamScores, steamScores.Length);

            if (leaderboardEntry.m_steamIDUser.m_SteamID == SteamUser.GetSteamID().m_SteamID)
            {
                previousUserRanking = leaderboardEntry.m_nGlobalRank;
            }
        }

        globalScoresLoaded = true;

        LeaderboardEntry_t lastLeaderboardEntry;
        int[] lastScores = new int[1];
        // Reads the page's last entry to measure how far it sits from the player's rank. For
        // example, player rank 30 and last rank 10 give a distance of 20, which is clamped up to
        // 25. A rank of 500 clamps down to 50, and an unknown rank goes straight to 50.
        SteamUserStats.GetDownloadedLeaderboardEntry(pCallback.m_hSteamLeaderboardEntries, pCallback.m_cEntryCount - 1, out lastLeaderboardEntry, lastScores, lastScores.Length);
        float distanceGlobalFriends = Mathf.Abs(previousUserRanking - lastLeaderboardEntry.m_nGlobalRank);
        float amountNeeded = 0;
        if (previousUserRanking != -1)
        {
            amountNeeded = Mathf.Clamp(distanceGlobalFriends, 25, 50);
        }
        else
        {
            amountNeeded = 50;
        }
        // Only a distance under 50 with a known rank stores the differential and the fixed time it
        // was taken at. At 50, both keep their reset values.
        if (amountNeeded != 50)
        {
            neededRequestDifferential = amountNeeded;
            lastRequestTime = Time.fixedTime;
        }

        if (friendsScoresLoaded)
        {
            OnLoadComplete2(true);
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void DownloadEntries(int start, int end, bool friend, bool globalNeonRankings)
    {
        // The friends flag is checked first. A level rush only changes which CallResult field
        // holds a global request, and both global branches use the same callback.
        if (friend)
        {
            var steamApiCall = SteamUserStats.DownloadLeaderboardEntries(currentLeaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends,
                start, end);
            leaderboardScoreDownloadFriendsResult = Networking.Leaderboard_downloadLeaderboard(steamApiCall, OnLeaderboardScoresFriendsDownloaded);
            if (leaderboardScoreDownloadFriendsResult == null)
            {
                Debug.Log("NULL");
            }
        }
        else if (m_levelRushType > LevelRush.LevelRushType.None)
        {
            var steamApiCall = SteamUserStats.DownloadLeaderboardEntries(currentLeaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal,
                start, end);
            levelrush_LeaderboardScoreDownloadGlobalResult2 = Networking.Leaderboard_downloadLeaderboard(steamApiCall, OnLeaderboardScoreDownloadGlobalResult2);
        }
        else
        {
            var steamApiCall = SteamUserStats.DownloadLeaderboardEntries(currentLeaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal,
                start, end);
            leaderboardScoreDownloadGlobalResult2 = Networking.Leaderboard_downloadLeaderboard(steamApiCall, OnLeaderboardScoreDownloadGlobalResult2);
            if (leaderboardScoreDownloadGlobalResult2 == null)
            {
                Debug.Log("NULL");
            }
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void UploadScore_GlobalNeonRank(Leaderboards newRef, LeaderboardLoadedCallback newCallback = null)
    {
        // Same Easy-to-Hard gate as SetupLeaderboardForGlobalRankings. This method leaves
        // globalNeonRankingsRequest unchanged, so OnFindLeaderboardForUpload uses global upload
        // data only if an earlier setup set that flag.
        if (MainModeSelectScreen.SelectedDifficulty == null || MainModeSelectScreen.SelectedDifficulty < MainModeSelectScreen.DifficultyMode.Easy
            || MainModeSelectScreen.SelectedDifficulty > MainModeSelectScreen.DifficultyMode.Hard)
        {
            onLeaderboardLoadingCompleteCallback?.Invoke(false, false);
            return;
        }
        int globalNeonInt = (int)MainModeSelectScreen.SelectedDifficulty - (int)MainModeSelectScreen.DifficultyMode.Easy;

        string boardName = globalNeonRankingsLeaderboardName + globalNeonInt;

        UploadScore_Internal(boardName, newRef, newCallback);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void UploadScore_LevelRush(LevelRush.LevelRushType levelRushType, bool heavenRush, Leaderboards newRef, LeaderboardLoadedCallback newCallback = null)
    {
        // Stores the rush type so OnFindLeaderboardForUpload picks rush upload data, unless
        // globalNeonRankingsRequest is still true. None uploads nothing and fires no callback.
        m_levelRushType = levelRushType;
        m_levelRushHeaven = heavenRush;
        leaderboardsRef = newRef;

        if (levelRushType != LevelRush.LevelRushType.None)
        {
            string boardName = levelRushLeaderboardNames[(int)(levelRushType - 1)];
            UploadScore_Internal(boardName, newRef, newCallback);
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void UploadScore(LevelData newData, Leaderboards newRef, LeaderboardLoadedCallback newCallback = null)
    {
        globalNeonRankingsRequest = false;
        currentLevelData = newData;
        var runManager = RunManager.Instance;

        // The failure goes straight to newCallback; the stored callback and the UI are left
        // untouched.
        if (runManager == null)
        {
            Debug.Log("ERROR - run manager a NULL");

            newCallback?.Invoke(false);
            return;
        }

        m_levelRushType = LevelRush.LevelRushType.None;
        if (runManager.CurrentGameMode == GameMode.LevelRush)
        {
            LevelRush currentLevelRush = runManager.currentLevelRush;
            m_levelRushType = currentLevelRush.type;
        }

        string boardName = Leaderboards.GetLeaderboardNameForLevelData(currentLevelData);

        // only upload the player's first completion of a level rush level (i.e., the first completion of the level when not attempting to complete the entire run)
        if (m_levelRushType > LevelRush.LevelRushType.None)
        {
            // Completed levels are matched by display name. A repeat returns failure to
            // newCallback without uploading.
            if (runManager.CompletedLevels.Contains(newData.levelDisplayName))
            {
                Debug.Log("Score already submitted for LRk level '" + newData.levelDisplayName + "'");

                newCallback?.Invoke(false);
                return;
            }
        }

        UploadScore_Internal(boardName, newRef, newCallback);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void UploadScore_Internal(string boardName, Leaderboards newRef, LeaderboardLoadedCallback newCallback = null)
    {
        // Resets the same state as the setup methods, so the friends download that follows the
        // upload starts from cleared flags.
        globalScoresLoaded = false;
        friendsScoresLoaded = false;
        neededRequestDifferential = 0f;
        lastRequestTime = 0f;
        previousUserRanking = -1;

        currentLeaderboardEntriesGlobal = new SteamLeaderboardEntries_t();
        currentLeaderboardEntriesFriends = new SteamLeaderboardEntries_t();
        
        leaderboardsRef = newRef;

        onLeaderboardLoadingCompleteCallback = newCallback;

        // Uses find-or-create with ascending sort and millisecond display. Lower times rank
        // higher, and a missing board is created on the first upload.
        findLeaderboardForUpload = CallResult<LeaderboardFindResult_t>.Create(OnFindLeaderboardForUpload);
        findLeaderboardForUpload.Set(
            SteamUserStats.FindOrCreateLeaderboard(boardName, ELeaderboardSortMethod.k_ELeaderboardSortMethodAscending, ELeaderboardDisplayType.k_ELeaderboardDisplayTypeTimeMilliSeconds));
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void OnFindLeaderboardForUpload(LeaderboardFindResult_t pCallback, bool bIOFailure)
    {
        var foundLeaderboard = pCallback.m_bLeaderboardFound == 1;
        if (foundLeaderboard)
        {
            SteamLeaderboard_t steamLeaderboard = pCallback.m_hSteamLeaderboard;
            currentLeaderboard = steamLeaderboard;

            int scoreParam;
            int score;

            // Picks upload data in the same priority as decoding: global ranking first, then level
            // rush, and otherwise per-level with a detail of 0.
            if (globalNeonRankingsRequest)
            {
                LeaderboardScoreCalculation.GetGlobalNeonScoreUploadData(out score, out scoreParam);
            }
            else if (m_levelRushType > LevelRush.LevelRushType.None)
            {
                LeaderboardScoreCalculation.GetLevelRushScoreUploadData(out score, out scoreParam);
            }
            else
            {
                LeaderboardScoreCalculation.GetLevelScoreUploadData(currentLevelData, out score);
                scoreParam = 0;
            }

            // The single detail int carries scoreParam, which GetScoreDataAtGlobalRank later reads
            // back as scores[0].
            Networking.Leaderboard_uploadScoreWithDetails(steamLeaderboard, score, new int[] { scoreParam },
                1, out leaderboardScoreUploadedResult2,
                OnLeaderboardScoreUploaded2);

            loadingLeaderboard = true;
        }
        else
        {
            OnLoadComplete2(false);
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void OnLeaderboardScoreUploaded2(LeaderboardScoreUploaded_t pCallback, bool bIOFailure)
    {
        // A failed upload ends the load. A success moves on to fetch friends scores, even when
        // Steam keeps an older, better score.
        if (pCallback.m_bSuccess == 0)
        {
            OnLoadComplete2(false);
        }
        else
        {
            DownloadFriendScores();
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void DownloadFriendScores()
    {
        var steamApiCall =
            SteamUserStats.DownloadLeaderboardEntries(currentLeaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends, 0, 0);
        leaderboardScoreDownloadFriendsResult = Networking.Leaderboard_downloadLeaderboard(steamApiCall, OnLeaderboardScoresFriendsDownloaded);

    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void SetLeaderboardNull()
    {
        // Detaches the UI and the callback. Later Steam callbacks still change the shared state
        // but reach no screen.
        leaderboardsRef = null;
        onLeaderboardLoadingCompleteCallback = null;
    }

    //
    // Static Coroutines

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static IEnumerator ProcessNextRequest()
    {
        // With nothing queued, it waits one frame and ends.
        if (nextRequest == null)
        {
            yield return null;
            yield break;
        }

        // The request waiting for the board being loaded loads once that is done.
        LeaderboardRequest request = nextRequest.Value;
        while (loadingLeaderboard)
        {
            yield return null;
        }
        // Cleared before the extra frame, so a request queued during that frame stays queued for a
        // later routine.
        nextRequest = null;
        yield return null;
        Instance.LoadLeaderboardForLevelAsync(request);
        currentRequestRoutine = null;
    }

    //
    // Static Methods

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static Texture2D GetSteamImageAsTexture2D(int iImage)
    {
        Texture2D ret = null;
        uint imageWidth;
        uint imageHeight;
        // The buffer holds RGBA at 4 bytes per pixel, so a 64x64 image needs 16384 bytes. If
        // either the size or the pixel read fails, the method returns null.
        if (SteamUtils.GetImageSize(iImage, out imageWidth, out imageHeight))
        {
            byte[] image = new byte[imageWidth * imageHeight * 4];
            if (SteamUtils.GetImageRGBA(iImage, image, (int)(imageWidth * imageHeight * 4)))
            {
                // Created without mipmaps and with linear colour data.
                ret = new Texture2D((int)imageWidth, (int)imageHeight, TextureFormat.RGBA32, false, true);
                ret.LoadRawTextureData(image);
                ret.Apply();
            }
        }
        if (ret == null)
            return null;

        // Steam images run top to bottom, Unity textures bottom to top
        var newTexture = FlipTexture(ret);
        return newTexture;
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static Texture2D FlipTexture(Texture2D original)
    {
        var originalWidth = original.width;
        var originalHeight = original.height;
        var image = new Color[originalWidth * originalHeight];

        // Row y of the copy takes row height-1-y of the original; with height 4, row 0 receives
        // row 3.
        for (var x = 0; x < originalWidth; x++)
            for (var y = 0; y < originalHeight; y++)
            {
                image[x + y * originalWidth] =
                    original.GetPixel(x, originalHeight - 1 - y);
            }

        // Made with the default constructor, so the copy has mipmaps, unlike the source texture.
        var newTexture = new Texture2D(originalWidth, originalHeight);
        newTexture.SetPixels(image);
        newTexture.Apply();

        return newTexture;
    }
}
