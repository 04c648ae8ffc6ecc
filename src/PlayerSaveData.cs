using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class PlayerSaveData
{
	public SerializableDictionary<string, CampaignStats> campaignStats;

	public SerializableDictionary<string, MissionStats> missionStats;

	public SerializableDictionary<string, LevelStats> levelStats;

	public SerializableDictionary<string, bool> cardShowcase;

	public SerializableDictionary<string, int> hubVariables;

	public SerializableDictionary<string, RelationshipStats> relationships;

	public LevelRushData[] levelRushes;

	public bool freshFile = true;

	public bool gameCompleted;

	public AchievementData playerAchievementData;

	public string currentCampaign;

	public string currentSidearm;

	public string[] sidearmInventory;

	public int nextLoreUnlockIndex = -1;

	public int _money = 0;

	public int _moneyLore = 0;

	public int _moneySidequest = 0;

	public bool _barLocationUnlocked;

	public bool _memoriesLocationUnlocked;

	public bool _confessionalPasswordKnown;

	public bool _hasBoughtSidequest;

	public int _topPerformerTickets;

	public bool _lastWroteInBookOfLife;

	public bool _seeGhosts;

	public bool _seeHints;

	public bool _defaultFriendsList;

	public long _playTime;

	// Progress per campaign, by index: level[c].missions[m] holds the levels played and the medals won
	// in mission m (levels first, then sidequests); mission[c] is the mission in progress.
	public CampaignProgress[] level = new CampaignProgress[0];

	[Newtonsoft.Json.JsonIgnore]
	public CampaignProgress[] medals => level;

	public int[] mission = new int[0];

	public int archiveMission = -1;

	public int currLoreUnlockIndex = -1;

	public int[] storedCollectibles;

	public int topPerformerUnlockIndex;

	[Serializable]
	public class CampaignProgress
	{
		public List<MissionProgress> missions = new List<MissionProgress>();
	}

	[Serializable]
	public class MissionProgress
	{
		public string missionID;
		// ID of each level of the mission once played, "" before.
		public string[] levels = new string[0];
		public int[] medals = new int[0];
		public bool sidequestsUnlocked;

		// Levels played so far.
		[Newtonsoft.Json.JsonIgnore]
		public int Length => levels.Count(l => !string.IsNullOrEmpty(l));

		[Newtonsoft.Json.JsonIgnore]
		public bool Complete => levels.Length > 0 && Length == levels.Length;
	}

	public void IncrementCollectible(CollectibleType type)
	{
		if (storedCollectibles == null || storedCollectibles.Length != (int)CollectibleType.COUNT)
			Array.Resize(ref storedCollectibles, (int)CollectibleType.COUNT);
		storedCollectibles[(int)type]++;
	}

	// Brings the progress arrays in line with the campaigns: one entry per campaign and mission, with
	// a level slot and medal per level and sidequest, keeping what was saved; the medals of levels
	// played come from the stats.
	public void UpdateLevelData(Dictionary<string, CampaignStats> stats, List<CampaignData> campaigns)
	{
		if (level.Length != campaigns.Count) Array.Resize(ref level, campaigns.Count);
		if (mission.Length != campaigns.Count) Array.Resize(ref mission, campaigns.Count);
		for (int c = 0; c < campaigns.Count; c++)
		{
			level[c] ??= new CampaignProgress();
			MissionData[] missionDatas = campaigns[c].missions;
			for (int m = 0; m < missionDatas.Length; m++)
			{
				if (level[c].missions.Count <= m) level[c].missions.Add(new MissionProgress());
				MissionProgress p = level[c].missions[m];
				p.missionID = missionDatas[m].ID;
				int count = missionDatas[m].levels.Length + missionDatas[m].sidequests.Length;
				if (p.levels.Length != missionDatas[m].levels.Length) Array.Resize(ref p.levels, missionDatas[m].levels.Length);
				for (int k = 0; k < p.levels.Length; k++) p.levels[k] ??= "";
				if (p.medals.Length != count) Array.Resize(ref p.medals, count);
				if (stats == null || !stats.TryGetValue(campaigns[c].ID, out CampaignStats cs) || cs.missions == null || m >= cs.missions.Length) continue;
				LevelStats[] ls = cs.missions[m].levels;
				for (int k = 0; ls != null && k < ls.Length && k < count; k++)
				{
					if (ls[k] == null || ls[k]._medalAchieved <= 0) continue;
					p.medals[k] = Math.Max(p.medals[k], ls[k]._medalAchieved);
					if (k < p.levels.Length) p.levels[k] = k < missionDatas[m].levels.Length ? missionDatas[m].levels[k].levelID : "";
				}
			}
		}
	}
}
