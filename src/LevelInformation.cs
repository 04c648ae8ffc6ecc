public class LevelInformation {
    // Indices
    public int campaign;
    public int mission;
    public int levelIndex;
    public int levelIndexInCampaign;

    // IDs
    public string campaignID;
    public string missionID;
    public string levelID;

    // The level and its recorded results.
    public LevelData levelData;
    public bool candyBag;
    public bool control;
    public bool glitch;
    public int deaths;
    public int visitors;
    public Distraction distractions;
    public int time;
    public int medal;

    public Order order;
    public enum Order {
        None,
        FirstLevel,     // Beginning of mission
        LastLevel,      // End of mission
        OnlyLevel       // mission consists of only this level
    }
}
