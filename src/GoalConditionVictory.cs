/*
 * The level's win condition; SimulateWinning ends the level as won, with the given medal.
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
        }
        if (LevelRush.IsLevelRush())
            LevelRush.instance.OnLevelWon();
    }
}
