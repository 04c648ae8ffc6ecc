/*
 * The campaign map: loads the chosen mission as the current one of its campaign.
 */
using UnityEngine;

public static class CampaignMap
{
    public static MissionData currentMission;

    public static void LoadMission(MissionData mission)
    {
        currentMission = mission;
        if (mission != null && Game.Instance != null) Game.Instance.PlayLevel(mission, false);
    }
}
