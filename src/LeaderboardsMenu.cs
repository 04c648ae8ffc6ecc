/*
 * Opens the leaderboard of a level in a leaderboards-and-level-info panel.
 */
public static class LeaderboardsMenu
{
    public static void GetLeaderboard(LevelData level, bool isNewScore, LeaderboardParticipantShown shown, LeaderboardsAndLevelInfo panel, bool justRequestingScores)
    {
        panel.SetLevel(level, true, isNewScore, false, justRequestingScores);
    }
}
