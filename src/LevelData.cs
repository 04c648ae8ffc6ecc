using System;
using System.Collections.Generic;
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
		Hub = 0x14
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

	[Header("Story")]
	public string conversationBeforeLevel;

	public string conversationAfterLevel;
}
