using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "missiondata.asset", menuName = "Alice/Mission Data")]
public class MissionData : LevelData
{
	public enum MissionType
	{
		MainQuest = 0,
		SideQuest = 1
	}

	public string missionID;

	public string missionDisplayName;

	public LevelData[] levels;

	public string musicID;

	public int medalsRequired;

	public HubContentData hubContentData;

	public MissionType missionType;

	public List<MissionDialogue> missionDialogues;

	public LevelData[] sidequests = new LevelData[0];

	// Place of the mission in its campaign, counted from 1.
	public int missionNumber;

	public string ID => missionID;

	// Text shown at the mission's start (t0), the level that unlocks it, and whether it was just spawned
	// by its unlocker finishing.
	public string t0_text = "";

	// Memories the mission shows in the hub, in its hub variants, and in its levels; and its trigger.
	public MissionHubContent hubContent;

	public MissionHubContent[] vdlHubContent = new MissionHubContent[0];

	public MissionHubContent levelData = new MissionHubContent();

	public MissionTriggerData missionTriggerData;

	// The campaign that lists the mission.
	public CampaignData campaign => GameData.instance?.campaigns.Find(c => c.missionData.Contains(this));

	public string unlockerID = "";

	public bool spawnedNew;

	// Pacing tests are missions built to time the campaign, not to unlock it.
	public bool pacingTest;

	// Missions by level ID that no campaign lists.
	public static Dictionary<string, LevelData> INTERNAL_MISSION_MAP = new Dictionary<string, LevelData>();

	public static LevelData TryGetLevelData(string levelID) => GameData.TryGetLevelData(levelID) ?? (levelID != null && INTERNAL_MISSION_MAP.TryGetValue(levelID, out LevelData l) ? l : null);

	public bool IsPacingTest() => pacingTest;

	// Medal art of the mission button, whether it is the lobby's mission or kept off the map, and
	// the difficulty it is played at out of the most it offers.
	public Sprite _medalSprite;

	public Color _medalColor = Color.white;

	public bool LobbyMission;

	public bool HideOnMap;

	public int maxDifficulty = 1;

	public int currentDifficulty;

	public int GetMaximumDifficultyFromMaxStates() => maxDifficulty;

	public int GetCurrentDifficulty() => currentDifficulty;

	// The scene name suffix of the level the mission starts with.
	public string GetMissionLevelToLoad() => levels.Length > 0 && levels[0] != null ? levels[0].levelScene.SceneName : "";

	public bool IsFullyComplete() => GameData.instance != null && GameData.instance.IsMissionComplete(this);

	// The player holds the medals the mission asks for.
	public bool MeetsUnlockRequirements() => GameData.instance == null || GameData.instance.GetNumLevelsCompeleted() >= requiredMedals;

	public LevelData GetLevel(string id) => System.Array.Find(levels, l => l != null && l.levelID == id) ?? System.Array.Find(sidequests, l => l != null && l.levelID == id);

	public int requiredMedals => medalsRequired;

	// A corporate mission shows the corporate loading screen.
	public bool CorporateMission;

	// Whether a level of the mission can award the medal.
	public bool HasMedal(Medals medal)
	{
		if (medal != Medals.Ace) return true;
		foreach (LevelData l in levels) if (l != null && l.timeAce > 0f) return true;
		return false;
	}
}
