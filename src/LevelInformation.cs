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

    public Order order;
    public enum Order {
        None,
        FirstLevel,     // Beginning of mission
        LastLevel,      // End of mission
        OnlyLevel       // mission consists of only this level
    }
}
