/*
 * Runs missions: starts a mission (playing its first level), remembers the current one (taking
 * it from the save when none is set yet), and names the area prefix of the scenes that missions
 * load.
 */
using System.Linq;
using UnityEngine;

public class MissionManager : MonoBehaviour
{
    public static MissionManager instance;
    public MissionData currentMission;
    public string missionLevelPrefix = "";

    public void Awake()
    {
        instance = this;
    }

    public void StartMission(MissionData mission)
    {
        currentMission = mission;
        LevelData firstLevel = Enumerable.FirstOrDefault(mission.levels);
        if (firstLevel != null)
            GameController.Instance.LoadLevel(firstLevel);
    }

    public void TryPopulateDataFromSaveFile()
    {
        if (currentMission == null)
            currentMission = SaveManager.GetGameDataCurrentMission();
    }

    public string GetMissionLevelToLoad()
    {
        return missionLevelPrefix;
    }
}
