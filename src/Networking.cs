/*
 * The game's calls into the Steam leaderboards: finds a board, downloads entries and uploads a
 * score with details, each answered through a call result on the given handler.
 */
using Steamworks;

public static class Networking
{
    public static CallResult<LeaderboardFindResult_t> Leaderboard_findLeaderboard(string boardName, out SteamLeaderboard_t board, CallResult<LeaderboardFindResult_t>.APIDispatchDelegate onFound)
    {
        board = new SteamLeaderboard_t();
        CallResult<LeaderboardFindResult_t> result = CallResult<LeaderboardFindResult_t>.Create(onFound);
        result.Set(SteamUserStats.FindLeaderboard(boardName));
        return result;
    }

    public static CallResult<LeaderboardScoresDownloaded_t> Leaderboard_downloadLeaderboard(SteamAPICall_t steamApiCall, CallResult<LeaderboardScoresDownloaded_t>.APIDispatchDelegate onDownloaded)
    {
        CallResult<LeaderboardScoresDownloaded_t> result = CallResult<LeaderboardScoresDownloaded_t>.Create(onDownloaded);
        result.Set(steamApiCall);
        return result;
    }

    // Uploads the score (kept only when it beats the user's best) with the first detailCount details.
    public static void Leaderboard_uploadScoreWithDetails(SteamLeaderboard_t board, int score, int[] details, int detailCount, out CallResult<LeaderboardScoreUploaded_t> result, CallResult<LeaderboardScoreUploaded_t>.APIDispatchDelegate onUploaded)
    {
        result = CallResult<LeaderboardScoreUploaded_t>.Create(onUploaded);
        result.Set(SteamUserStats.UploadLeaderboardScore(board, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, score, details, detailCount));
    }
}
