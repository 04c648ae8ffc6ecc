/*
 * The save as the campaign screens reach it: the stats of the campaign in play, whether saving
 * happens on its own, which triggers and missions are done, and saving or deleting the save files
 * through GameDataManager.
 */
using UnityEngine;

public class SaveManager
{
    public static SaveManager instance { get; } = new SaveManager();

    public bool autosaveEnabled = true;

    // Stats of the campaign being played.
    public CampaignStats currentCampaign
    {
        get
        {
            CampaignData c = CampaignData.instance;
            if (c == null || GameDataManager.campaignStats == null) return null;
            GameDataManager.campaignStats.TryGetValue(c.ID, out CampaignStats stats);
            return stats;
        }
    }

    public static void SaveGame() => GameDataManager.SaveGame();

    public static GameData GetGameData() => GameData.instance;

    // The mission in progress in the campaign being played.
    public static MissionData GetGameDataCurrentMission()
    {
        CampaignData c = CampaignData.instance;
        int i = PlayerPrefs.GetInt("CAMPAIGN", -1);
        if (c == null || GameDataManager.saveData == null || i < 0 || i >= GameDataManager.saveData.mission.Length) return null;
        int m = GameDataManager.saveData.mission[i];
        return m >= 0 && m < c.missionData.Count ? c.missionData[m] : null;
    }

    // Makes data the game data in use, as a fresh save leaves it.
    public void UpdateGameData(GameData data)
    {
        if (data != null) Singleton<GameData>._instance = data;
    }

    public static void DeleteSaveGame() => GameDataManager.DeleteSaveGameData();

    // A trigger counts as played once a game variable of its key is set.
    public static bool HasBeenPlayed(string saveKey) => GameData.instance != null && GameData.instance.GetGameVariable(v => v.variableName == saveKey) != null;

    public static bool IsMissionComplete(string levelID)
    {
        GameData d = GameData.instance;
        if (d == null) return false;
        foreach (CampaignData c in d.campaigns)
            foreach (MissionData m in c.missions)
                if (m.levelID == levelID || m.ID == levelID) return d.IsMissionComplete(m);
        return false;
    }
}
