using System;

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
}
