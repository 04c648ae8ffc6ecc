/*
 * The other half of GameData: the live asset (instance), the level lookups and scene names that Game
 * reads, the game variables and last-played level that the save keeps, and the mission and score
 * helpers the first half calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

public partial class GameData
{
    public static GameData instance => Singleton<GameData>.Instance;

    public const string HUBCUTSCENE_LEVEL_ID = "hubcutscene";
    public const string HUB_LOC_ID = "hub";
    public const string LOADING_SCENE_NAME = "Loading";
    public const string INTRO_SCENE_NAME = "Intro";
    // Set while the game plays itself (attract mode); the console stays hidden then.
    public static bool ROLLING;

    // Levels by their place in the campaigns: the first 20 (standard) counted from 1, the rest
    // (overdrive) from 0.
    public static LevelData[] STANDARD_LEVEL_MAP => new LevelData[] { null }.Concat(AllLevels().Take(20)).ToArray();
    public static LevelData[] OVERDRIVE_LEVEL_MAP => AllLevels().Skip(20).ToArray();

    [Serializable]
    public class GameVariable
    {
        public string variableName;
        public string value;
    }

    public const string GAME_VARIABLES_KEY = "GAME_VARIABLES";
    public const string LAST_LEVEL_KEY = "LAST_LEVEL_ID";

    [NonSerialized] public List<GameVariable> gameVariables;
    [NonSerialized] public LocationData currentLocation;

    public event Action OnGameValueModified;

    // The level rushes, one per colour.
    public LevelRushData whiteRush;
    public LevelRushData redRush;
    public LevelRushData violetRush;
    public LevelRushData yellowRush;
    public LevelRushData mikeyRush;

    // Sidearms on offer, and the deck cheats add cards to.
    public CardDeck stowawayDeck = new CardDeck();
    public CardDeck debugDeck = new CardDeck();

    // Cutscenes played through this run.
    [NonSerialized] public List<string> finishedCinematics = new List<string>();

    public List<string> finishedMissions => campaigns.SelectMany(c => c.missions).Where(IsMissionComplete).Select(m => m.ID).ToList();

    public List<string> unlockedCampaigns => GameDataManager.campaignStats == null ? new List<string>() : GameDataManager.campaignStats.Where(p => p.Value.IsCampaignUnlocked()).Select(p => p.Key).ToList();

    // The player's money pots, as the save keeps them.
    public int moneyHit { get => GameDataManager.saveData._money; set => GameDataManager.saveData._money = value; }
    public int moneyCheckback { get => GameDataManager.saveData._moneySidequest; set => GameDataManager.saveData._moneySidequest = value; }
    public int moneyLore { get => GameDataManager.saveData._moneyLore; set => GameDataManager.saveData._moneyLore = value; }

    public void EquipSidearm(CardData card)
    {
        if (card != null && GameDataManager.saveData != null) GameDataManager.saveData.currentSidearm = card.globalID;
    }

    // Every level of every campaign in order: each mission's levels, then its sidequests.
    public static IEnumerable<LevelData> AllLevels()
    {
        GameData d = instance;
        if (d == null) yield break;
        foreach (CampaignData c in d.campaigns)
            foreach (MissionData m in c.missions)
            {
                foreach (LevelData l in m.levels) yield return l;
                foreach (LevelData l in m.sidequests) yield return l;
            }
    }

    public static int TryGetLevelIndex(string levelID) => AllLevels().ToList().FindIndex(l => l != null && l.levelID == levelID);
    public static int TryGetLevelIndex(LevelData level) => level == null ? -1 : TryGetLevelIndex(level.levelID);
    public static LevelData TryGetLevelData(string levelID) => instance != null ? instance.GetLevelData(levelID) : null;
    public static LevelData TryGetLevelData(int internalID) => AllLevels().FirstOrDefault(l => l != null && l.levelIntegerID == internalID);
    public static string IDToLevelID(int internalID) => TryGetLevelData(internalID)?.levelID;
    // Whether the campaigns reach the level at that index.
    public static bool HasCampaign(int levelIndex) => levelIndex >= 0 && levelIndex < AllLevels().Count();

    List<GameVariable> Variables()
    {
        if (gameVariables == null)
        {
            string json = PlayerPrefs.GetString(GAME_VARIABLES_KEY, "");
            gameVariables = string.IsNullOrEmpty(json) ? new List<GameVariable>() : JsonConvert.DeserializeObject<List<GameVariable>>(json);
        }
        return gameVariables;
    }

    public void SetGameVariable(string name, string value)
    {
        GameVariable v = Variables().Find(x => x.variableName == name);
        if (v == null) Variables().Add(v = new GameVariable { variableName = name });
        v.value = value;
        InvokeGameValueModifiedEvent();
    }

    // The value of the first variable that matches, or null.
    public string GetGameVariable(Func<GameVariable, bool> match) => Variables().FirstOrDefault(match)?.value;

    public void SaveGameVariables()
    {
        PlayerPrefs.SetString(GAME_VARIABLES_KEY, JsonConvert.SerializeObject(Variables()));
        PlayerPrefs.Save();
    }

    // Level names the player has seen announced, kept with the game variables.
    public bool HasSeenLevelName(string levelName) => GetGameVariable(v => v.variableName == "seen_level_" + levelName) != null;

    public void AddSeenLevelName(string levelName)
    {
        if (HasSeenLevelName(levelName)) return;
        SetGameVariable("seen_level_" + levelName, "true");
        SaveGameVariables();
    }

    public bool HasCompletedLevel(string levelID)
    {
        LevelData level = GetLevelData(levelID);
        return level != null && level.HasBeenCompleted();
    }

    // The level's best time, from its stats, as minutes, seconds and hundredths.
    public BestTime GetBestTime(string levelID)
    {
        LevelStats stats = GetLevelStats(levelID);
        long cs = stats != null ? stats._timeBestMicroseconds / 10000 : 0;
        return new BestTime { min = (int)(cs / 6000), sec = (int)(cs / 100 % 60), hun = (int)(cs % 100) };
    }

    public void SetLastLevelID(string levelID)
    {
        PlayerPrefs.SetString(LAST_LEVEL_KEY, levelID);
        PlayerPrefs.Save();
    }

    // The level played last, to continue from.
    public LevelData PeekMove() => GetLevelData(PlayerPrefs.GetString(LAST_LEVEL_KEY, ""));

    // The level the loading screen leads to: the one played last.
    public LevelData DoMoveScreen() => PeekMove();

    public void SetLocation(LocationData location) => currentLocation = location;

    public string GetSceneNameFromLocation() => currentLocation != null && currentLocation.ingameLevelScene != null ? currentLocation.ingameLevelScene.SceneName : "";

    public void InvokeGameValueModifiedEvent() => OnGameValueModified?.Invoke();

    // Logistic curve from min to max, centred on center, width wide.
    public static float Sigmoid(float x, float center, float width, float min, float max) => min + (max - min) / (1f + Mathf.Exp(-(x - center) / width));

    public bool IsMissionComplete(MissionData mission)
    {
        if (mission == null) return false;
        foreach (PlayerSaveData.CampaignProgress c in GameDataManager.saveData.level)
            if (c != null)
                foreach (PlayerSaveData.MissionProgress m in c.missions)
                    if (m.missionID == mission.ID) return m.Complete;
        return false;
    }

    public bool IsCurrentMissionComplete()
    {
        int campaign = PlayerPrefs.GetInt("CAMPAIGN", -1);
        if (campaign < 0 || campaign >= GameDataManager.saveData.level.Length) return false;
        int m = GameDataManager.saveData.mission[campaign];
        List<PlayerSaveData.MissionProgress> missions = GameDataManager.saveData.level[campaign].missions;
        return m >= 0 && m < missions.Count && missions[m].Complete;
    }
}
