/*
 * Looks levels up across the campaigns: the mission that holds a level, and a mission's level by ID.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Finds missions and levels by searching the campaigns in list order, skipping null campaigns and
/// levels, and returns the first match or null.
/// </summary>
public class LevelSelectManager : MonoBehaviour
{
    static LevelSelectManager s_instance;
    public List<CampaignData> _campaigns = new List<CampaignData>();

    public static LevelSelectManager Instance()
    {
        if (s_instance == null)
            s_instance = FindObjectOfType<LevelSelectManager>();
        return s_instance;
    }

    /// <summary>
    /// Flattens the missions of every non-null campaign into one lazy sequence, in campaign order
    /// and then mission order.
    /// </summary>
    IEnumerable<MissionData> Missions() => _campaigns.Where(c => c != null).SelectMany(c => c.missionData);

    public MissionData GetMissionDataByLevelID(string levelID)
    {
        return Missions().FirstOrDefault(m => m.levels.Any(l => l != null && l.levelID == levelID));
    }

    public LevelData GetLevelDataByID(string missionID, string levelID)
    {
        MissionData mission = Missions().FirstOrDefault(m => m.missionID == missionID);
        // A missing mission yields null without searching further, and a duplicated level ID
        // returns its first level.
        return mission == null ? null : mission.levels.FirstOrDefault(l => l != null && l.levelID == levelID);
    }
}
