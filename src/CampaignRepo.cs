/*
 * The campaigns of the game data, their stats in the save, and their missions by ID.
 */
using System.Collections.Generic;

/// <summary>
/// Reads campaigns and their missions from GameData.instance, reads per-campaign stats from
/// GameDataManager.campaignStats by campaign ID, and passes farthest-mission updates to the save's
/// current campaign.
/// </summary>
public class CampaignRepo
{
    public static CampaignRepo Instance { get; } = new CampaignRepo();

    public List<CampaignData> GetAllCampaignData() => GameData.instance != null ? GameData.instance.campaigns : new List<CampaignData>();

    public CampaignStats GetCampaignStats(CampaignData campaign)
    {
        if (campaign == null || GameDataManager.campaignStats == null) return null;
        // An ID missing from the stats table leaves stats null, so the caller gets null, as it
        // does for a null campaign.
        GameDataManager.campaignStats.TryGetValue(campaign.ID, out CampaignStats stats);
        return stats;
    }

    public MissionData GetMissionInCampaign(string campaignID, string missionID) => GameData.instance?.GetCampaign(campaignID)?.GetMission(missionID);

    public void SetFarthestMission(int mission, bool checkForNewContent) => SaveManager.instance.currentCampaign?.SetFarthestMission(mission, checkForNewContent);
}
