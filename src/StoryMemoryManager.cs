/*
 * Which story memories the hub has displayed, per mission, and the memories level rushes unlock.
 */
using System.Collections.Generic;

public static class StoryMemoryManager
{
    public static HashSet<string> displayed = new HashSet<string>();
    public static HashSet<int> levelRushesUnlocked = new HashSet<int>();

    public static void SetMemoryInHubDisplayed(string missionID, string memoryID) => displayed.Add(missionID + "/" + memoryID);

    public static void OnLevelRushUnlocked(int levelRushType) => levelRushesUnlocked.Add(levelRushType);
}
