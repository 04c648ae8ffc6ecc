/*
 * The rest of the Leaderboards panel: takes a downloaded page of scores, refreshes the player's
 * name, rank and score counts (the rank handed to the stats callback), enables the page buttons, and shows the board's state and its
 * no-entries and load-error messages.
 */
using Steamworks;

public partial class Leaderboards
{
    public string levelBoardState = "Default";
    public string levelBoardStateMessage;
    public int levelBoardStateValue;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnAllScoresDownloaded(ScoreData[] scoreDatas)
    {
        HideMessage();
        // The second argument is whether the page holds any scores; an empty page passes false.
        DisplayScores_AsyncRecieve(scoreDatas, scoreDatas.Length > 0);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateUserInformation()
    {
        // The name is set only when the lookup succeeds; otherwise the shown name stays as it was.
        if (LeaderboardIntegrationSteam.GetUsername(out string name))
        {
            SetUsername(name);
        }
        // The global count is Steam's entry count for the current board, while the friends count
        // is only the size of the last friends page downloaded.
        int count = SteamUserStats.GetLeaderboardEntryCount(LeaderboardIntegrationSteam.currentLeaderboard);
        SetScoreCountGlobal(count);
        SetScoreCountFriends(LeaderboardIntegrationSteam.Instance.friendScoreEntries.Count);
        // A zero or negative previous ranking leaves the shown rank unchanged.
        if (LeaderboardIntegrationSteam.previousUserRanking > 0)
        {
            SetUserRanking(LeaderboardIntegrationSteam.previousUserRanking);
        }
        // Tells the callback whether the user has a rank above zero, along with that rank.
        LeaderboardStatsCallback?.Invoke(userRanking > 0, userRanking);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void EnableSelectedLeaderboardButtons()
    {
        startButton.interactable = true;
        leftArrowButton.interactable = true;
        rightArrowButton.interactable = true;
        endButton.interactable = true;
        // UpdateButtons runs after all four buttons are enabled, so whatever it sets is not
        // overwritten here.
        UpdateButtons();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetLevelBoardState(string state, string message, int value)
    {
        // Only stores the three values; this method changes no display.
        levelBoardState = state;
        levelBoardStateMessage = message;
        levelBoardStateValue = value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void ShowNoEntries()
    {
        ShowMessage(noscoresMessage);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void ShowLoadError()
    {
        ShowMessage(errorMessage);
    }
}
