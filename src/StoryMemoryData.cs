/*
 * One memory the story unlocks: its ID and whether the player has yet to view it.
 */
[System.Serializable]
public class StoryMemoryData
{
    public string memoryID;
    public bool newContent;
}
