using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "leveldata.asset", menuName = "Alice/Level Data")]
public class LevelData : ScriptableObject
{
	public enum LevelType
	{
		None = 0,
		Level = 0xA,
		Level_Exploration = 0xB,
		Level_Punishment = 0xC,
		Level_Extraction = 0xD,
		Level_Chase = 0xF,
		Hub = 0x14,
		RELATIONSHIP = 0x1E,
		CAMPAIGN = 0x28
	}

	public enum RewardModifier
	{
		NONE,
		IGNORE_ARCHIVE_KEY
	}

	public RewardModifier rewardModifier;

	public CollectibleType collectible;

	// Playlists of the level: played before it starts (preplaylist) and handed to the hub (externalPlaylist).
	public Playlist preplaylist = new Playlist();

	public Playlist externalPlaylist = new Playlist();

	// Standalone playlist that advances the story once the level is done.
	public Playlist advanceStandalonePlaylist;

	// Comma-separated IDs of the cutscenes the level plays.
	public string cutsceneIDs = "";

	// The level's playlist source, as JSON.
	public string json = "";

	public string subtitle = "";

	// Whether the level has its own scene to load, and that scene's index among the loaded scenes
	// (where it lands depends on what was loaded before it; the first other scene when it isn't loaded).
	public bool levelRequiresLoad = true;

	public int sceneIndex
	{
		get
		{
			for (int i = 0; i < UnityEngine.SceneManagement.SceneManager.sceneCount; i++)
				if (UnityEngine.SceneManagement.SceneManager.GetSceneAt(i).name == levelScene.SceneName) return i;
			return 1;
		}
	}

	// Seconds the level runs before it ends.
	public float limit;

	public bool HasPlaylistContent() => preplaylist.data.Count > 0 || externalPlaylist.data.Count > 0;

	public Playlist GetAdvanceStandalonePlaylist() => advanceStandalonePlaylist;

	// Leaderboard medal targets (milliseconds): the ace, gold and silver times; and the hit points a run starts with.
	public int leaderboardAuthorScore => (int)(timeAce * 1000f);

	public int leaderboardSilverTarget => (int)(timeGold * 1000f);

	public int leaderboardBronzeTarget => (int)(timeSilver * 1000f);

	public int hp;

	public enum CombatIntensity
	{
		None,
		Low,
		Medium,
		High,
		Boss
	}

	public CombatIntensity combatIntensity;

	// The mission that lists the level.
	public MissionData missionData => GameData.instance?.campaigns.SelectMany(c => c.missionData).FirstOrDefault(m => m != null && (Array.IndexOf(m.levels, this) >= 0 || Array.IndexOf(m.sidequests, this) >= 0));

	// Level button: short name, whether it is timed, whether its medal shows like an optional one,
	// and the art of the medal won.
	public string _abbreviatedDisplayName = "";

	public bool _timer;

	public bool _optionalMedalLike;

	public Sprite _medalSprite => GameData.instance != null && stats != null ? GameData.instance.GetSpriteForMedal(stats._medalAchieved) : null;

	public Color _medalColor = Color.white;

	public bool HasBeenCompleted() => stats != null && stats._medalAchieved > 0;

	// Insight games and the personal ghost are switched per level; insightXp is the insight the level gives.
	public bool insightEnabled = true;

	public bool personalGhostEnabled = true;

	public int insightXp;

	// A level opens once its mission's medal requirement is met, or when forced open.
	public bool IsLevelUnlocked() => (stats != null && stats._forceUnlocked) || missionData == null || missionData.MeetsUnlockRequirements();

	// The level's stats for its slot in the save, with the best medal the save records there.
	public LevelStats MakeLevelStat(int campaignIndex, int missionIndex, int levelIndex)
	{
		LevelStats s = stats ?? new LevelStats();
		PlayerSaveData save = GameDataManager.saveData;
		if (save != null && campaignIndex < save.level.Length && save.level[campaignIndex] != null && missionIndex < save.level[campaignIndex].missions.Count)
		{
			int[] medals = save.level[campaignIndex].missions[missionIndex].medals;
			if (levelIndex < medals.Length) s._medalAchieved = Math.Max(s._medalAchieved, medals[levelIndex]);
		}
		return s;
	}

	[Serializable]
	public struct ParticlePrewarmPair
	{
		public Exploder.ExploderPooledParticleType particle;

		public int count;
	}

	[Serializable]
	public struct PrefabPrewarmPair
	{
		public GameObject prefab;

		public int count;
	}

	public LevelRush.LevelRushType levelRushType = LevelRush.LevelRushType.None;

	public LevelType type = LevelType.Level_Exploration;

	public string levelDisplayName;

	public string levelID;

	public SceneField levelScene;

	public SceneField environmentScene;

	public SceneField environmentSceneAlt;

	public LocationData environmentLocationData;

	public string levelDatabaseDirectory = "";

	public string ambience;

	public string music;

	public bool isSidequest;

	public bool preventsPlayerFromQuitting;

	public ActorData sidequestGiver;

	public bool isBossFight;

	[Range(1f, 5f)]
	public int difficultyRating = 1;

	public Sprite previewImage;

	public int storePrice;

	[TextArea]
	public string storeDescription;

	public int reward_loreMoney;

	public bool isFinalLevel;

	public bool hasCollectible;

	public bool useBookOfLifeLevelGoal;

	public ActorData collectibleGiftForCharacter;

	public EnvironmentPortal.EnvironmentPortalData collectiblePortalData;

	public DiscardLockData[] discardLockData;

	public int levelIntegerID = 0;

	public List<ParticlePrewarmPair> particlePrewarmCounts;

	public List<PrefabPrewarmPair> prefabPrewarmCounts;

	public const string LEVEL_ENVIRONMENT_PREFIX = "District: ";

	public float timeSilver;

	public float timeGold;

	public float timeAce;

	public float timeDev;

	public float timeSilver_Switch;

	public float timeGold_Switch;

	public float timeAce_Switch;

	public float timeDev_Switch;

	[HideInInspector]
	public LevelStats stats;

	// The level's completion as the level panel reads it: the best and last times (milliseconds),
	// the three medal times, and the medal reached as 0 ace, 1 gold, 2 silver, 3 bronze, 4 crystal
	// found without a medal, 5 none.
	public LevelCompletion levelCompletion => new LevelCompletion(this);

	public class LevelCompletion
	{
		public enum TitlescreenQualifierFlags
		{
			Crystals,
			Shards,
			Medals,
			InsightLevel
		}

		readonly LevelData level;

		public LevelCompletion(LevelData level) { this.level = level; }

		LevelStats Stats => level.stats ?? new LevelStats();

		public double currentMedalTime => Stats._timeBestMicroseconds / 1000.0;

		public double currentNoMedalTimeAchieved => Stats._timeLastMicroseconds / 1000.0;

		public double maxMedalTime => level.leaderboardAuthorScore;

		public double silverMedalTime => level.leaderboardSilverTarget;

		public double bronzeMedalTime => level.leaderboardBronzeTarget;

		public int currentMedalLevel => Stats._medalAchieved > 0 ? (int)Medals.Ace - Stats._medalAchieved : Stats._collectibleFound ? 4 : 5;

		public bool devBuildCompleted => level.timeDev > 0f && currentMedalTime > 0 && currentMedalTime <= level.timeDev * 1000f;

		public bool IsMedalEarned(double medalTime) => currentMedalTime > 0 && currentMedalTime <= medalTime;

		public bool IsNoMedalEarned(double time) => time <= 0 || time > bronzeMedalTime;

		public bool IsLevelCompleted() => level.HasBeenCompleted();

		// How many of the qualifier's collectibles the level holds.
		public int GetColletibleOverrideTitlescreenQualifier(int flag)
		{
			switch ((TitlescreenQualifierFlags)flag)
			{
				case TitlescreenQualifierFlags.Crystals: return Stats._collectibleFound ? 1 : 0;
				case TitlescreenQualifierFlags.Shards: return Stats.extra.Skip(2).Take(3).Count(e => e > 0);
				case TitlescreenQualifierFlags.Medals: return Stats._medalAchieved;
				default: return Stats._insightXp;
			}
		}
	}

	// The level's place as the level panel shows it: its district, difficulty, whether it is a test
	// room, and its environment tags (null when it has none).
	public bool testRoom;

	public string[] environmentTags = new string[0];

	public LevelDetails levelInfo => new LevelDetails { environmentName = environmentLocationData != null ? environmentLocationData.locationName : "", primaryDifficulty = difficultyRating, testRoom = testRoom, environmentTag = environmentTags != null && environmentTags.Length > 0 ? environmentTags : null };

	public class LevelDetails
	{
		public string environmentName;

		public int primaryDifficulty;

		public bool testRoom;

		public string[] environmentTag;
	}

	// The level's slot in its mission (-1 when none lists it); the gift slot holds a character's gift.
	public int Slot => missionData != null ? Array.IndexOf(missionData.levels, this) : -1;

	public bool IsSlotGift() => hasCollectible && collectibleGiftForCharacter != null;

	// Missions held by a level that groups them (the loading screen's dots), found by ID.
	public MissionData[] MissionDataSet = new MissionData[0];

	public int TotalNumberOfMissions => MissionDataSet.Length;

	public MissionData GetMissionData(string id) => Array.Find(MissionDataSet, m => m != null && m.missionID == id);

	// Modifiers the level offers and those cleared; each cleared one adds this share to the completion.
	public string[] modifiers = new string[0];

	public int modifiersCleared;

	public int modifierCompletionPercentage;

	public string[] GetModifiers() => modifiers;

	public int GetModifiersCleared() => modifiersCleared;

	public int GetPercentageForModifierCompletion() => modifierCompletionPercentage;

	public Medals _bestMedal => stats != null ? (Medals)stats._medalAchieved : Medals.None;

	// Medal slider: the gold and silver times in seconds.
	public float _silverThreshold => timeGold;

	public float _bronzeThreshold => timeSilver;

	// Run results of the level played: insight and money earned, powers obtained and used, the
	// power it starts with, the rush speed, the next level, and the checkpoint aimed at.
	public int Insight
	{
		get => insightXp;
		set => insightXp = value;
	}

	[NonSerialized]
	public int InsightEarned;

	[NonSerialized]
	public int MoneyEarned;

	[NonSerialized]
	public int powerObtainedCount;

	[NonSerialized]
	public int powerUsedCount;

	public string startingPower = "";

	public string levelRushSpeed = "";

	public int nextLevel;

	[NonSerialized]
	public LevelRushData levelRushData;

	public List<GameObject> miscGameplayObjects = new List<GameObject>();

	[Serializable]
	public class CheckpointData
	{
		public int checkpointRunTimeCentsRemaining;
	}

	public List<CheckpointData> checkpointDataList = new List<CheckpointData>();

	public int checkpointTargetIndex;

	// Mentor ranks by mentor name and the mentor of the level.
	public class MentorInfo
	{
		public int rankTitle;

		public int mentorLevel;
	}

	public Dictionary<string, MentorInfo> mentorDictionary = new Dictionary<string, MentorInfo>();

	public string currentMentor = "";

	// Whether the mission detail asks to finish the level played without dying.
	public bool missionDetailNoDeath;

	public static bool MissionDetail_DoNoDeath() => GameController.Instance != null && GameController.Instance.levelData != null && GameController.Instance.levelData.missionDetailNoDeath;

	// Store: the level's price as an expression, its product path, its card, and the TVs of a sidequest.
	public string levelCost = "";

	public string levelPath = "";

	public PlayerCardData cardData;

	public string sideQuestTVID = "";

	public LocationData location => environmentLocationData;

	// Sidequest solutions: the group of items that solve the level, and whether the showcase shows
	// the item once the level is done.
	public SidequestGroup _sidequestGroup;

	public bool _showcaseItemAfterComplete;

	[Header("Story")]
	public string conversationBeforeLevel;

	public string conversationAfterLevel;
}
