/*
 * Watches the player's own leaderboard entry: keeps the latest one whose state changed.
 */
public class LeaderboardMonitor
{
    public static LeaderboardMonitor Instance = new LeaderboardMonitor();

    public ScoreData lastUserScore;

    public void OnScoreStateChanged(ScoreData score)
    {
        lastUserScore = score;
    }
}
