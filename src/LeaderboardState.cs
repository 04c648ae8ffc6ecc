/*
 * Where the current leaderboard stands: none chosen, being found and loaded, or ready to page through.
 */
public enum LeaderboardState
{
    LEADERBOARD_NONE,
    LEADERBOARD_LOADING,
    LEADERBOARD_READY
}
