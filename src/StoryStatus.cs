/// <summary>
/// Story progress states; None is 0, so it is the value of any unset field.
/// </summary>
public enum StoryStatus {
    None,
    NoMission,
    MissionInProgress,
    MissionComplete,
    CampaignComplete,
    MissionStarted,
}
