/*
 * The memories a mission shows in the hub: its own, those of its story node, and (for a hub
 * variant) the memory it features.
 */
[System.Serializable]
public class MissionHubContent
{
    [System.Serializable]
    public class StoryNodeMemories
    {
        public StoryMemoryData[] memories = new StoryMemoryData[0];
    }

    public StoryMemoryData[] memories = new StoryMemoryData[0];
    public StoryNodeMemories storyNode = new StoryNodeMemories();
    public StoryMemoryData memory = new StoryMemoryData();
    public bool showAll;

    // Shows every memory in the hub; with markViewed, they count as seen.
    public void ShowAllMemories(bool markViewed)
    {
        showAll = true;
        if (markViewed) foreach (StoryMemoryData m in memories) m.newContent = false;
    }
}
