/*
 * The level's win condition; SimulateWinning ends the level as won, with the given medal, and
 * uploads the level's score to its leaderboard.
 */
public static class GoalConditionVictory
{
    public static int lastMedal = -1;

    public static void SimulateWinning(int medal = (int)Medals.Gold)
    {
        lastMedal = medal;
        GhostRecorder.OnLevelComplete();
        if (Game.Instance != null && Game.Instance.winAction != null)
        {
            System.Action win = Game.Instance.winAction;
            Game.Instance.winAction = null;
            win();
            return;
        }
        if (GameController.Instance != null && GameController.Instance.levelData != null)
            LeaderboardIntegrationSteam.UploadScore(GameController.Instance.levelData, null);
        if (LevelRush.IsLevelRush())
            LevelRush.instance.OnLevelWon();
    }
}
