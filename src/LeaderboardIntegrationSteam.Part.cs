/*
 * The instance side of LeaderboardIntegrationSteam, as the Leaderboards panel uses it: loads the
 * board a request names through the static setup calls, reports the board's state, and downloads
 * a page of entries into scoreEntries (or friendScoreEntries) for the panel.
 */
using System.Collections.Generic;
using Steamworks;

public partial class LeaderboardIntegrationSteam
{
    /// <summary>
    /// Created once with the class; the property has no setter, so every caller shares this object.
    /// </summary>
    public static LeaderboardIntegrationSteam Instance { get; } = new LeaderboardIntegrationSteam();

    /// <summary>
    /// Reused between downloads: OnPageDownloaded clears the list of the page's kind before
    /// refilling it, so each list holds only the latest page of its kind.
    /// </summary>
    public List<ScoreData> scoreEntries = new List<ScoreData>();
    public List<ScoreData> friendScoreEntries = new List<ScoreData>();
    public System.Action<ScoreData[]> onScoresDownloaded;
    public CallResult<LeaderboardScoresDownloaded_t> pageDownloadResult;
    /// <summary>
    /// Chosen when the request is made and read again when the page arrives, so the results go to
    /// the list the request was made for, even if the panel's friends filter changes in between.
    /// </summary>
    public bool pageForFriends;
    // The global rank of the downloaded page's first entry (GetScoreDataAtGlobalRank reads entries by their index on the page).
    public static int pageStartRank = 1;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void LoadLeaderboardForLevelAsync(LeaderboardRequest request)
    {
        // Set before the setup call so GetLeaderboardState reports loading while the board is
        // being found; OnLeaderboardLoaded clears it.
        loadingLeaderboard = true;
        // A zero handle makes GetLeaderboardState report loading instead of ready with the
        // previous board.
        currentLeaderboard = new SteamLeaderboard_t();
        // A level rush request wins even when it also names level data; with no rush and no level
        // data, the global rankings board is set up.
        if (request._levelRushType != LevelRush.LevelRushType.None)
        {
            SetupLeaderboardForLevelRush(request._leaderboardsRef, request._levelRushType, request._heavenRush, request._newCallback);
        }
        else if (request._levelData == null)
        {
            SetupLeaderboardForGlobalRankings(request._leaderboardsRef, request._newCallback);
        }
        else
        {
            SetupLeaderboardForLevel(request._levelData, request._leaderboardsRef, request._newCallback);
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnLeaderboardLoaded(bool result, bool offline = false)
    {
        // Cleared whatever the result, so after a failed load with a zero handle the state reads
        // as none rather than loading.
        loadingLeaderboard = false;
        if (leaderboardsRef != null)
        {
            leaderboardsRef.OnLeaderboardLoaded(result, offline);
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public LeaderboardState GetLeaderboardState()
    {
        // A zero handle means no board yet: loading while a load is in flight, otherwise none.
        if (currentLeaderboard.m_SteamLeaderboard == 0)
        {
            return loadingLeaderboard ? LeaderboardState.LEADERBOARD_LOADING : LeaderboardState.LEADERBOARD_NONE;
        }
        return LeaderboardState.LEADERBOARD_READY;
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DownloadScores_AsyncMakeRequests(int startRank, System.Action<ScoreData[]> onDownloaded)
    {
        onScoresDownloaded = onDownloaded;
        pageForFriends = leaderboardsRef != null && leaderboardsRef.friendsFilter;
        // Page size is the panel's simultaneous score count when positive, otherwise 10; the range
        // is inclusive, so startRank 11 with count 10 requests ranks 11 to 20.
        int count = leaderboardsRef != null && leaderboardsRef.simultaneousScoreCount > 0 ? leaderboardsRef.simultaneousScoreCount : 10;
        ELeaderboardDataRequest requestType = pageForFriends ? ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends : ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal;
        // Stored statically because GetScoreDataAtGlobalRank reads entries by their index on the
        // page, relative to this rank.
        pageStartRank = startRank;
        SteamAPICall_t steamApiCall = SteamUserStats.DownloadLeaderboardEntries(currentLeaderboard, requestType, startRank, startRank + count - 1);
        pageDownloadResult = Networking.Leaderboard_downloadLeaderboard(steamApiCall, OnPageDownloaded);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnPageDownloaded(LeaderboardScoresDownloaded_t pCallback, bool bIOFailure)
    {
        if (pageForFriends)
        {
            currentLeaderboardEntriesFriends = pCallback.m_hSteamLeaderboardEntries;
        }
        else
        {
            currentLeaderboardEntriesGlobal = pCallback.m_hSteamLeaderboardEntries;
        }

        List<ScoreData> entries = pageForFriends ? friendScoreEntries : scoreEntries;
        // Only the list for this page kind is cleared; the other list keeps its last page.
        entries.Clear();
        for (int i = 0; i < pCallback.m_cEntryCount; i++)
        {
            // Entries the helper returns null for are skipped, so the list can be shorter than
            // m_cEntryCount.
            ScoreData scoreData = GetScoreDataAtGlobalRank(i, pageForFriends, globalNeonRankingsRequest);
            if (scoreData == null)
            {
                continue;
            }
            SteamUserStats.GetDownloadedLeaderboardEntry(pCallback.m_hSteamLeaderboardEntries, i, out LeaderboardEntry_t entry, null, 0);
            // The rank comes from Steam's entry, not from the loop index.
            scoreData._ranking = entry.m_nGlobalRank;
            // Marks the player's own row by comparing Steam IDs.
            scoreData._userScore = entry.m_steamIDUser.m_SteamID == SteamUser.GetSteamID().m_SteamID;
            entries.Add(scoreData);
        }

        // ToArray hands the callback a new array, so a later download that clears the list leaves
        // that array's contents as they were.
        onScoresDownloaded?.Invoke(entries.ToArray());
    }
}
