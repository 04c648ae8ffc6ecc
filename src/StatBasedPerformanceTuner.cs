/*
 * Per-level stats a leaderboard score is tuned by: the loops played and the player's hit points, by level id.
 */
using System.Collections.Generic;

public static class StatBasedPerformanceTuner
{
    public static Dictionary<string, int> statLoops = new Dictionary<string, int>();
    public static Dictionary<string, int> statPlayerHP = new Dictionary<string, int>();

    public static int GetStatLoops(string levelID)
    {
        return statLoops.TryGetValue(levelID, out int loops) ? loops : 0;
    }

    public static int GetStatPlayerHP(string levelID)
    {
        return statPlayerHP.TryGetValue(levelID, out int hp) ? hp : 0;
    }
}
