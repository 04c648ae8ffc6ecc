using UnityEngine;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;
using System.Linq;
using eToile;
using System.Runtime.CompilerServices;

public partial class GameDataManager
{
    public static Dictionary<string, CampaignStats> campaignStats;
    public static Dictionary<string, LevelStats> levelStats;
    public static Dictionary<string, MissionStats> missionStats;
    public static Dictionary<string, bool> cardShowcase;

    public static Dictionary<string, int> hubVariables;
  public static Dictionary<string, HubContentData> editorHubVariables;

  public enum CollectibleReportType
  {
    Staging,
  }

  public class CollectibleReport
  {
    public LevelData level;
    public bool queuedReportOnStaging;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool OnCollectibleReported(GameDataManager.CollectibleReportType type)
    {
      switch (type)
      {
        default:
          return false;
        case GameDataManager.CollectibleReportType.Staging:
          if (queuedReportOnStaging == true)
          {
            return false;
          }
          queuedReportOnStaging = true;
          break;
      }
      return true;
    }
  }

  public static Dictionary<LevelData, CollectibleReport> collectibleStats;
  public static Dictionary<string, RelationshipStats> relationships;
  public static PowerUserPrefs powerPrefs;
    public static PlayerSavePrefs prefs;
    public static PlayerSaveData saveData;

    public static bool m_initializedPrefs;
    public static bool m_initializedSaveData;

    public const string VAR_NO_MISSION = "VAR_NO_MISSION"; // No missions have been carried out
    public const string VAR_HAS_ALL_THE_LORE = "VAR_HAS_ALL_THE_LORE"; // Returns if current loreUnlockIndex is the same as loreUnlockInfo.Count - 1
    public const string VAR_FARTHEST_MISSION = "VAR_FARTHEST_MISSION"; // Gets the index of the lastest mission the player has completed
    public const string VAR_MISSION_COMPLETE = "VAR_MISSION_COMPLETE"; // Returns whether player has just completed a mission or not
    public const string VAR_HAS_ENOUGH_MEDALS = "VAR_HAS_ENOUGH_MEDALS";
    public const string VAR_MISSION_IN_PROGRESS = "VAR_MISSION_IN_PROGRESS";
    public const string VAR_HAS_ENOUGH_LORE_MONEY = "VAR_HAS_ENOUGH_LORE_MONEY"; // Returns if player has reached the lore money threshold required for next unlock
  public const string VAR_BAR_UNLOCKED = "VAR_BAR_UNLOCKED";
  public const string VAR_MEMORIES_UNLOCKED = "VAR_MEMORIES_UNLOCKED";
  public const string VAR_HAS_BOUGHT_A_SIDEQUEST = "VAR_HAS_BOUGHT_A_SIDEQUEST";
  public const string VAR_HAS_TOP_PERFORMER_TICKETS = "VAR_HAS_TOP_PERFORMER_TICKETS";
  public const string VAR_TOP_PERFORMER_INDEX = "VAR_TOP_PERFORMER_INDEX";
  public const string VAR_HAS_GIFT_MIKEY = "VAR_HAS_GIFT_MIKEY";
  public const string VAR_HAS_GIFT_RAZ = "VAR_HAS_GIFT_RAZ";
  public const string VAR_HAS_GIFT_VIOLET = "VAR_HAS_GIFT_VIOLET";
  public const string VAR_HAS_GIFT_YELLOW = "VAR_HAS_GIFT_YELLOW";
  public const string VAR_HAS_GIFT_RED = "VAR_HAS_GIFT_RED";
  public const string VAR_HAS_GIFT_GREEN = "VAR_HAS_GIFT_GREEN";
  public const string VAR_HAS_MET_MIKEY = "VAR_HAS_MET_MIKEY";
  public const string VAR_HAS_MET_RAZ = "VAR_HAS_MET_RAZ";
  public const string VAR_HAS_MET_VIOLET = "VAR_HAS_MET_VIOLET";
  public const string VAR_HAS_MET_YELLOW = "VAR_HAS_MET_YELLOW";
  public const string VAR_HAS_MET_RED = "VAR_HAS_MET_RED";
  public const string VAR_HAS_MET_GREEN = "VAR_HAS_MET_GREEN";

  public const string PLAYERSAVEDATA_KEY = "savedata.dat";
    public const string PLAYERSAVEPREFS_KEY = "prefs.dat";
  public const string POWERPREFS_KEY = "powerprefs.txt";

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static LevelStats GetLevelStats(string levelID)
  {
    int campaignIndex = CampaignMapUI.campaignIndex;
    int missionIndex = 0;
    int levelIndex = 0;
    bool found = false;

    // Find level in player data
    for (int i = 0; i < saveData.level.Length; i++)
    {
      for (int j = 0; j < saveData.level[i].missions.Count; j++)
      {
        for (int k = 0; k < saveData.level[i].missions[j].levels.Length; k++)
        {
          if (saveData.level[i].missions[j].levels[k] == levelID)
          {
            campaignIndex = i;
            missionIndex = j;
            levelIndex = k;
            found = true;
            break;
          }
        }

        if (found) break;
      }

      if (found) break;
    }

    LevelStats stats = Singleton<GameData>.Instance.GetCampaign(Singleton<GameData>.Instance.campaigns[campaignIndex].ID).GetMission(saveData.level[campaignIndex].missions[missionIndex].missionID).GetLevel(levelID).MakeLevelStat(campaignIndex, missionIndex, levelIndex);
    return GetLevelInformations(stats);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static int CheckGameVariables(string variableID)
  {
    switch(variableID)
    {
      case VAR_NO_MISSION: return GetNoMission() ? 1 : 0;
      case VAR_HAS_ENOUGH_MEDALS: return GetHasEnoughMedals() ? 1 : 0;
      case VAR_HAS_ALL_THE_LORE: return GetHasAllTheLore() ? 1 : 0;
            case VAR_HAS_ENOUGH_LORE_MONEY: return GetHasEnoughLoreMoney() ? 1 : 0;
            case VAR_FARTHEST_MISSION: return GetFarthestMission();
      case VAR_MISSION_COMPLETE: return GetMissionComplete() ? 1 : 0;
      case VAR_MISSION_IN_PROGRESS: return GetMissionInProgress() ? 1 : 0;
      case VAR_BAR_UNLOCKED: return GameDataManager.saveData.level[0].missions[0].Length > 0 ? 1 : 0;
      case VAR_MEMORIES_UNLOCKED: return GetHasUnlockedAllMemories() ? 1 : 0;
      case VAR_HAS_BOUGHT_A_SIDEQUEST: return GameDataManager.saveData._hasBoughtSidequest ? 1 : 0;
      case VAR_HAS_TOP_PERFORMER_TICKETS: return GameDataManager.saveData._topPerformerTickets;
      case VAR_TOP_PERFORMER_INDEX: return GameDataManager.saveData.topPerformerUnlockIndex;
      case VAR_HAS_GIFT_MIKEY: return Singleton<GameData>.Instance.campaigns[0].GetCharacter(CharacterData.CharacterID.Mikey).giftAvailable ? 1 : 0;
      case VAR_HAS_GIFT_RAZ: return Singleton<GameData>.Instance.campaigns[0].GetCharacter(CharacterData.CharacterID.Raz).giftAvailable ? 1 : 0;
      case VAR_HAS_GIFT_VIOLET: return Singleton<GameData>.Instance.campaigns[0].GetCharacter(CharacterData.CharacterID.Violet).giftAvailable ? 1 : 0;
      case VAR_HAS_GIFT_YELLOW: return Singleton<GameData>.Instance.campaigns[0].GetCharacter(CharacterData.CharacterID.Yellow).giftAvailable ? 1 : 0;
      case VAR_HAS_GIFT_RED: return Singleton<GameData>.Instance.campaigns[0].GetCharacter(CharacterData.CharacterID.Red).giftAvailable ? 1 : 0;
      case VAR_HAS_GIFT_GREEN: return Singleton<GameData>.Instance.campaigns[0].GetCharacter(CharacterData.CharacterID.Green).giftAvailable ? 1 : 0;
      case VAR_HAS_MET_MIKEY: return Singleton<GameData>.Instance.campaigns[0].GetCharacter(CharacterData.CharacterID.Mikey).hasBeenMet ? 1 : 0;
      case VAR_HAS_MET_RAZ: return Singleton<GameData>.Instance.campaigns[0].GetCharacter(CharacterData.CharacterID.Raz).hasBeenMet ? 1 : 0;
      case VAR_HAS_MET_VIOLET: return Singleton<GameData>.Instance.campaigns[0].GetCharacter(CharacterData.CharacterID.Violet).hasBeenMet ? 1 : 0;
      case VAR_HAS_MET_YELLOW: return Singleton<GameData>.Instance.campaigns[0].GetCharacter(CharacterData.CharacterID.Yellow).hasBeenMet ? 1 : 0;
      case VAR_HAS_MET_RED: return Singleton<GameData>.Instance.campaigns[0].GetCharacter(CharacterData.CharacterID.Red).hasBeenMet ? 1 : 0;
      case VAR_HAS_MET_GREEN: return Singleton<GameData>.Instance.campaigns[0].GetCharacter(CharacterData.CharacterID.Green).hasBeenMet ? 1 : 0;
      default: return -1;
    }
  }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int GetMedalsRequiredForNextMission()
    {
        int campaignIndex = PlayerPrefs.GetInt("CAMPAIGN", -1);
        if (campaignIndex == -1) return -1;
        if (GameDataManager.saveData.mission[campaignIndex] < 0) return -1;

        if (GameDataManager.saveData.level[campaignIndex].missions.Count <= GameDataManager.saveData.mission[campaignIndex]) return Singleton<GameData>.Instance.campaigns[campaignIndex].missions[GameDataManager.saveData.mission[campaignIndex]].requiredMedals;

        MissionData mission = Singleton<GameData>.Instance.GetMission(GameDataManager.saveData.level[campaignIndex].missions[GameDataManager.saveData.mission[campaignIndex]].missionID);
        if (mission.missionType != MissionData.MissionType.MainQuest) return mission.requiredMedals;

        MissionData currentMission = Singleton<GameData>.Instance.GetMission(Singleton<GameData>.Instance.campaigns[campaignIndex].missions[GameDataManager.saveData.mission[campaignIndex]].ID);
        return currentMission.requiredMedals;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool GetHasEnoughMedals()
    {
        int campaignIndex = PlayerPrefs.GetInt("CAMPAIGN", -1);
        if (campaignIndex == -1) return false;
        if (GameDataManager.saveData.mission[campaignIndex] == -1 || GameDataManager.saveData.mission[campaignIndex] >= GameDataManager.saveData.level[campaignIndex].missions.Count) return false;

        return GameDataManager.saveData.level[campaignIndex].missions[GameDataManager.saveData.mission[campaignIndex]].Complete;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool GetHasEnoughLoreMoney()
    {
        return Singleton<GameData>.Instance.DoesPlayerHaveEnoughLoreMoneyForNextUnlock();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool GetHasAllTheLore()
    {
        return Singleton<GameData>.Instance.HasPlayerUnlockedAllLore();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool GetHasUnlockedAllMemories()
    {
        return GetHasAllTheLore();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool GetMissionInProgress()
    {
        int campaignIndex = PlayerPrefs.GetInt("CAMPAIGN", -1);
        if (campaignIndex == -1 || campaignIndex >= GameDataManager.saveData.level.Length) return false;
        if (GameDataManager.saveData.mission[campaignIndex] == -1 || GameDataManager.saveData.mission[campaignIndex] >= GameDataManager.saveData.level[campaignIndex].missions.Count) return false;

        return GameDataManager.saveData.level[campaignIndex].missions[GameDataManager.saveData.mission[campaignIndex]].sidequestsUnlocked;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool GetMissionComplete()
    {
        int campaignIndex = PlayerPrefs.GetInt("CAMPAIGN", -1);
        if (campaignIndex == -1 || campaignIndex >= GameDataManager.saveData.level.Length) return false;
        if (GameDataManager.saveData.mission[campaignIndex] == -1 || GameDataManager.saveData.mission[campaignIndex] >= GameDataManager.saveData.level[campaignIndex].missions.Count) return false;

        return GameDataManager.saveData.level[campaignIndex].missions[GameDataManager.saveData.mission[campaignIndex]].Complete;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool GetNoMission()
    {
        int campaignIndex = PlayerPrefs.GetInt("CAMPAIGN", -1);
        if (campaignIndex <= -1) return false;

        return GameDataManager.saveData.mission[campaignIndex] <= -1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int GetFarthestMission()
    {
        int campaignIndex = PlayerPrefs.GetInt("CAMPAIGN", -1);
        if (campaignIndex <= -1 || campaignIndex >= GameDataManager.saveData.level.Length) return 0;

        for(int i = GameDataManager.saveData.level[campaignIndex].missions.Count - 1; i > -1; --i)
        {
            if (GameDataManager.saveData.level[campaignIndex].missions[i].levels[0] != "") return i;
        }

        return 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool HasGameVariable(string variableID)
    {
        return CheckGameVariables(variableID) != -1;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int GetHubVariable(string variableID)
    {
        if (!HasGameVariable(variableID)) return hubVariables[variableID];

        return CheckGameVariables(variableID);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static void SetHubVariable(string variableID, int value, bool saveGame = true)
  {
    hubVariables[variableID] = value;
    if (saveGame) GameDataManager.SaveGame();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static int GetNumberOfHighPerformerRewardsObtained()
  {
    int result = 0;
    for(int i = 0; i < Singleton<GameData>.Instance.campaigns[0].characters.Length; ++i)
    {
      if (Singleton<GameData>.Instance.campaigns[0].characters[i].giftCount >= 3) result += 1;
    }

    return result;
  }
  
  [MethodImpl(MethodImplOptions.NoInlining)]
  public static void ModifyHubVariable(string variableID, int amount, bool saveGame = true)
  {
    SetHubVariable(variableID, GetHubVariable(variableID) + amount, saveGame);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static int GetGiftCount(string characterID)
  {
        CharacterData c = Singleton<GameData>.Instance.campaigns[0].GetCharacter(characterID);
        return c.giftCount;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static bool GetGiftAvailable(string characterID)
  {
    return Singleton<GameData>.Instance.campaigns[0].GetCharacter(characterID).giftAvailable;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static void OnGiftCollect(string characterID)
  {
    Singleton<GameData>.Instance.campaigns[0].GetCharacter(characterID).giftCount++;
    GameDataManager.SaveGame();
  }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void OnGiftSpend(string characterID)
    {
        Singleton<GameData>.Instance.campaigns[0].GetCharacter(characterID).giftCount = 0;
        Singleton<GameData>.Instance.campaigns[0].GetCharacter(characterID).giftAvailable = false;
        GameDataManager.SaveGame();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsRelationshipMaxed(string characterID)
  {
    CharacterData c = Singleton<GameData>.Instance.campaigns[0].GetCharacter(characterID);

    var data = Singleton<GameData>.Instance.campaigns[0].characters.FirstOrDefault(x => x.ID == characterID);
    if (data == null) return false;
    if(data.stages < (int)Medals.Gold) return false;
    return GameDataManager.powerPrefs.PowerCharges > 0 || GetRelationshipLevel(characterID) >= c.GetRelationshipMaxLevel();
  }

  
  [MethodImpl(MethodImplOptions.NoInlining)]
  public static int GetRelationshipLevel(string characterID)
  {
    switch((CharacterData.CharacterID)System.Enum.Parse(typeof(CharacterData.CharacterID), characterID))
    {
      case CharacterData.CharacterID.Mikey: return CharacterMenu.goldMedalsMikey;
      case CharacterData.CharacterID.Raz: return CharacterMenu.goldMedalsRaz;
      case CharacterData.CharacterID.Violet: return CharacterMenu.goldMedalsViolet;
      case CharacterData.CharacterID.Yellow: return CharacterMenu.goldMedalsYellow;
      case CharacterData.CharacterID.Red: return CharacterMenu.goldMedalsRed;
      case CharacterData.CharacterID.Green: return CharacterMenu.goldMedalsGreen;
      default: return -1;
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static int GetRelationshipXP(string characterID)
  {
    switch((CharacterData.CharacterID)System.Enum.Parse(typeof(CharacterData.CharacterID), characterID))
    {
      case CharacterData.CharacterID.Mikey: return GameDataManager.prefs.c_mikey;
      case CharacterData.CharacterID.Raz: return GameDataManager.prefs.c_raz;
      case CharacterData.CharacterID.Violet: return GameDataManager.prefs.c_violet;
      case CharacterData.CharacterID.Yellow: return GameDataManager.prefs.c_yellow;
      case CharacterData.CharacterID.Red: return GameDataManager.prefs.c_red;
      case CharacterData.CharacterID.Green: return GameDataManager.prefs.c_green;
      default: return -1;
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static bool ModifyRelationshipXP(string characterID, int delta, bool saveGame = true)
  {
    // Cant go over the max!
    bool overrided = false;
    if(GetRelationshipXP(characterID) + delta >= Singleton<GameData>.Instance.campaigns[0].GetCharacter(characterID).GetRelationshipMaxXP())
    {
      if(GameDataManager.powerPrefs.PowerCharges > 0)
      {
        overrided = true;
      }
      else
      {
        return overrided;
      }
    }

    switch((CharacterData.CharacterID)System.Enum.Parse(typeof(CharacterData.CharacterID), characterID))
    {
      case CharacterData.CharacterID.Mikey: GameDataManager.prefs.c_mikey += delta; break;
      case CharacterData.CharacterID.Raz: GameDataManager.prefs.c_raz += delta; break;
      case CharacterData.CharacterID.Violet: GameDataManager.prefs.c_violet += delta; break;
      case CharacterData.CharacterID.Yellow: GameDataManager.prefs.c_yellow += delta; break;
      case CharacterData.CharacterID.Red: GameDataManager.prefs.c_red += delta; break;
      case CharacterData.CharacterID.Green: GameDataManager.prefs.c_green += delta; break;
    }

    if (saveGame) GameDataManager.SavePrefs();

    return overrided;
  }


  [MethodImpl(MethodImplOptions.NoInlining)]
  public static float GetRelationshipProgress(string characterID)
  {
    int xp = GetRelationshipXP(characterID);
    int levelXp = Singleton<GameData>.Instance.campaigns[0].GetCharacter(characterID).GetRelationshipUnlockableXP();
    int maxXp = Singleton<GameData>.Instance.campaigns[0].GetCharacter(characterID).GetRelationshipMaxXP();

    return Mathf.Min((float)xp / levelXp, (float)xp / maxXp);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static string GetPlayerSaveDataPath()
    {
        return Path.Combine(Application.persistentDataPath, "savedata.dat");
    }
  
  [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ReadPlayerSaveData(System.Action<string> callback)
    {
        string path = GetPlayerSaveDataPath();

        if (!File.Exists(path))
        {
            callback.Invoke("");
            return;
        }

        callback.Invoke(File.ReadAllText(path));
    }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static void DeserializePlayerSaveData(string result, System.Action callback)
    {
        if (result == "")
        {
            Debug.Log("No data saved, loading empty file");
            
            TextAsset saveDataAsset = Resources.Load<TextAsset>("GameData/data");
            saveData = JsonConvert.DeserializeObject<PlayerSaveData>(saveDataAsset.text);
            
            Debug.Log(" diggity");
            PlayerPrefs.SetInt("CAMPAIGN", -1);
            OnReadPlayerSaveDataComplete(saveData, callback);
            return;
        }

        // Save decryption turned off for steam - for the sake of being able to edit saves directly
    #if !STEAM_BUILD
        result = StringCipher.Decrypt(result, StringCipher.SaveDataEncryptionKey);
    #endif

        saveData = JsonConvert.DeserializeObject<PlayerSaveData>(result);
        OnReadPlayerSaveDataComplete(saveData, callback);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void OnReadPlayerSaveDataComplete(PlayerSaveData data, System.Action callback)
    {
        saveData = data;
        LoadSaveDataDictionaries();
        m_initializedSaveData = true;

        callback();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LoadGame(System.Action callback)
    {
        if (m_initializedSaveData)
        {
            Debug.Log("Save data already serialized! Not loading calling callback");
            callback();
            return;
        }

        ReadPlayerSaveData((string result) => { DeserializePlayerSaveData(result, callback); });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SaveLevelStats()
    {
        for (int i = 0; i < Singleton<GameData>.Instance.campaigns.Count; i++)
        {
            CampaignData campaignData = Singleton<GameData>.Instance.campaigns[i];
            
            MissionStats[] campaignMissionStats = new MissionStats[campaignData.missions.Length];
            
            for (int j = 0; j < campaignData.missions.Length; j++)
            {
                MissionData missionData = campaignData.missions[j];
                
                LevelStats[] levelStats = new LevelStats[missionData.levels.Length + missionData.sidequests.Length];
                
                for (int k = 0; k < missionData.levels.Length; k++)
                {
                    LevelData levelData = missionData.levels[k];
                    
                    levelStats[k] = levelData.MakeLevelStat(campaignIndex: i, missionIndex: j, levelIndex: k);
                }

                for (int k = 0; k < missionData.sidequests.Length; k++)
                {
                    LevelData levelData = missionData.sidequests[k];

                    levelStats[k + missionData.levels.Length] = levelData.MakeLevelStat(campaignIndex: i, missionIndex: j, levelIndex: k + missionData.levels.Length);
                }
                
                campaignMissionStats[j] = new MissionStats()
                {
                    missionName = missionData.name,
                    missionID = missionData.ID,
                    missionNumber = missionData.missionNumber,
                    medalRequirement = missionData.requiredMedals,
                    active = true,
                    levels = levelStats
                };
            }
            
            campaignStats[campaignData.ID] = new CampaignStats()
            {
                name = campaignData.name,
                campaignID = campaignData.ID,
                active = true,
                missions = campaignMissionStats
            };
        }
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SaveGame()
    {
        saveData.UpdateLevelData(campaignStats, Singleton<GameData>.Instance.campaigns);
        StoreSaveDataDictionaries();
        StringCipher.Save(saveData, Path.Combine(Application.persistentDataPath, "savedata.dat"));
        SavePublisherCloud();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DeleteSaveGameData(bool keepLevelRushData = true)
    {
        if (m_initializedSaveData == false) return;

        string path = GetPlayerSaveDataPath();
        if (File.Exists(path))
        {
            File.Delete(path);
        }

        // Reset campaigns
        foreach (CampaignData cam in Singleton<GameData>.Instance.GetCampaigns()) cam.characters = null; 

				m_initializedSaveData = false;
        if(!keepLevelRushData) 
        DeleteSavePublisherCloud();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DeleteSaveAndLevelRushData()
    {
        DeleteSaveGameData(false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetPlayerSavePrefsPath()
    {
        return Path.Combine(Application.persistentDataPath, "prefs.dat");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ReadPlayerSavePrefs(System.Action<string> callback)
    {
        string path = GetPlayerSavePrefsPath();

        if (!File.Exists(path))
        {
            callback.Invoke("");
            return;
        }

        callback.Invoke(File.ReadAllText(path));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DeserializePlayerSavePrefs(string result, System.Action callback)
    {
        if (result == "")
        {
            // We're going to store the original file in Resources
            Debug.Log("No data saved, loading empty file");

            TextAsset saveDataAsset = Resources.Load<TextAsset>("GameData/prefs");

            prefs = new PlayerSavePrefs();
            if (saveDataAsset) JsonConvert.PopulateObject(saveDataAsset.text, prefs);
            m_initializedPrefs = true;

            callback.Invoke();
            return;
        }

        result = StringCipher.Decrypt(result, StringCipher.SaveDataEncryptionKey);
        prefs = JsonConvert.DeserializeObject<PlayerSavePrefs>(result);
        OnReadPlayerSavePrefsComplete(prefs, callback);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void OnReadPlayerSavePrefsComplete(PlayerSavePrefs data, System.Action callback)
    {
        bool originalFile = prefs == null; // If there is no data this is likely the first time they've played
        prefs = data;

        prefs.shadowQuality = prefs.b_originalVersion == true && originalFile == false ? Mathf.Max(0, prefs.shadowQuality) : 2;
        prefs.b_originalVersion = true;
        m_initializedPrefs = true;
        ApplyControlOverrides();
        ApplyLanguagePrefs();

        callback();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LoadPrefs(System.Action callback)
    {
        if (m_initializedPrefs)
        {
            Debug.Log("PlayerSavePrefs data already serialized! Not loading calling callback");
            callback();
            return;
        }

        ReadPlayerSavePrefs((string result) => { DeserializePlayerSavePrefs(result, callback); });
    }

    // Function mainly for runtime changes going forward
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ApplyPrefs()
    {
        // Just added - turning it off so people dont see culling
        PlayerSavePrefs.TempFixForCulling();

        ApplyAccessibilityPrefs();
        ApplyInputControlType((ControlType)GameDataManager.prefs.e_controlType);
        HandheldRadioUI.HANDHELD_RADIO_ALLOWED = GameDataManager.prefs.a_handheldRadio > 0;
        ApplyShadowPrefs();
        ApplyPlayerPrefs();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ApplyShadowPrefs()
    {
        switch (GameDataManager.prefs.shadowQuality)
        {
            default:
            case 0:
                GraphicsSettings.renderPipelineAsset = GameData.currentPlatform == Platform.PC || GameData.currentPlatform == Platform.STEAM
                    ? Singleton<GameData>.Instance.highShadow_PC : Singleton<GameData>.Instance.highShadow_PC;
                break;
            case 1:
                GraphicsSettings.renderPipelineAsset = GameData.currentPlatform == Platform.PC || GameData.currentPlatform == Platform.STEAM
                    ? Singleton<GameData>.Instance.medShadow_PC : Singleton<GameData>.Instance.medShadow_PC;
                break;
            case 2:
                GraphicsSettings.renderPipelineAsset = GameData.currentPlatform == Platform.PC || GameData.currentPlatform == Platform.STEAM
                    ? Singleton<GameData>.Instance.lowShadow_PC : Singleton<GameData>.Instance.lowShadow_PC;
                break;
        }

        // Force sort on the scene to make sure if an object is static changed from dynamic it actually uses static
        if (LevelInfo.instance != null)
        {
            Debug.Log("Forcing sort since we're in game and switching rendering pipelines!");
            Docky.DeferredDecalRendering.renderer.SortStaticData();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int ScreenModeToInt(FullScreenMode mode)
    {
        switch (mode)
        {
            case FullScreenMode.FullScreenWindow: return 0;
            case FullScreenMode.Windowed: return 1;
            default: return 2;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static FullScreenMode IntToScreenMode(int mode)
    {
        switch (mode)
        {
            case 0: return FullScreenMode.FullScreenWindow;
            case 1: return FullScreenMode.Windowed;
            default: return FullScreenMode.ExclusiveFullScreen;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SavePrefs()
    {
        Debug.Log("Saving prefs!");
        StringCipher.Save(prefs, Path.Combine(Application.persistentDataPath, "prefs.dat"));
        SavePublisherCloud();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DeletePrefs()
    {
        if (m_initializedPrefs == false) return;

        string path = GetPlayerSavePrefsPath();

        if (File.Exists(path))
        {
            File.Delete(path);
        }

        m_initializedPrefs = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void EditorUpdateHubVariables()
    {
        hubVariables.Clear();

        // If we don't have multiple scenes open with the same hub script adding minus 1 causes a crash :/
        if (editorHubVariables.Count <= 0) return;

        int index = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
        if (index < 0 || index >= editorHubVariables.Count) index = editorHubVariables.Count - 1;
        EditorDumpHubVariables(editorHubVariables.ElementAt(index).Value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void EditorDumpHubVariables(HubContentData data)
    {
        // Common Variables
        hubVariables.Add(VAR_NO_MISSION, CheckGameVariables(VAR_NO_MISSION));
        hubVariables.Add(VAR_FARTHEST_MISSION, CheckGameVariables(VAR_FARTHEST_MISSION));
        hubVariables.Add(VAR_HAS_ALL_THE_LORE, CheckGameVariables(VAR_HAS_ALL_THE_LORE));
        hubVariables.Add(VAR_HAS_ENOUGH_MEDALS, CheckGameVariables(VAR_HAS_ENOUGH_MEDALS));
        hubVariables.Add(VAR_MISSION_COMPLETE, CheckGameVariables(VAR_MISSION_COMPLETE));
        hubVariables.Add(VAR_MISSION_IN_PROGRESS, CheckGameVariables(VAR_MISSION_IN_PROGRESS));
    hubVariables.Add(VAR_HAS_ENOUGH_LORE_MONEY, CheckGameVariables(VAR_HAS_ENOUGH_LORE_MONEY));
    hubVariables.Add(VAR_BAR_UNLOCKED, CheckGameVariables(VAR_BAR_UNLOCKED));
    hubVariables.Add(VAR_MEMORIES_UNLOCKED, CheckGameVariables(VAR_MEMORIES_UNLOCKED));
    hubVariables.Add(VAR_HAS_BOUGHT_A_SIDEQUEST, CheckGameVariables(VAR_HAS_BOUGHT_A_SIDEQUEST));
    hubVariables.Add(VAR_HAS_TOP_PERFORMER_TICKETS, CheckGameVariables(VAR_HAS_TOP_PERFORMER_TICKETS));
    hubVariables.Add(VAR_TOP_PERFORMER_INDEX, CheckGameVariables(VAR_TOP_PERFORMER_INDEX));
    hubVariables.Add(VAR_HAS_GIFT_MIKEY, CheckGameVariables(VAR_HAS_GIFT_MIKEY));
    hubVariables.Add(VAR_HAS_GIFT_RAZ, CheckGameVariables(VAR_HAS_GIFT_RAZ));
    hubVariables.Add(VAR_HAS_GIFT_VIOLET, CheckGameVariables(VAR_HAS_GIFT_VIOLET));
    hubVariables.Add(VAR_HAS_GIFT_YELLOW, CheckGameVariables(VAR_HAS_GIFT_YELLOW));
    hubVariables.Add(VAR_HAS_GIFT_RED, CheckGameVariables(VAR_HAS_GIFT_RED));
    hubVariables.Add(VAR_HAS_GIFT_GREEN, CheckGameVariables(VAR_HAS_GIFT_GREEN));
    hubVariables.Add(VAR_HAS_MET_MIKEY, CheckGameVariables(VAR_HAS_MET_MIKEY));
    hubVariables.Add(VAR_HAS_MET_RAZ, CheckGameVariables(VAR_HAS_MET_RAZ));
    hubVariables.Add(VAR_HAS_MET_VIOLET, CheckGameVariables(VAR_HAS_MET_VIOLET));
    hubVariables.Add(VAR_HAS_MET_YELLOW, CheckGameVariables(VAR_HAS_MET_YELLOW));
    hubVariables.Add(VAR_HAS_MET_RED, CheckGameVariables(VAR_HAS_MET_RED));
    hubVariables.Add(VAR_HAS_MET_GREEN, CheckGameVariables(VAR_HAS_MET_GREEN));

        // Used for custom user only modifiable variables. They are limited to no more than 3
        for(int i = 0; i < data.customVariables.Length; ++i)
        {
            if (i > 2)
            {
                Debug.LogError("Cannot have more than 3 custom variables in a single script. Reduce the count to update!");
                break;
            }

            hubVariables.Add("CUSTOM_" + i, data.customVariables[i]);
        }
      }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void EditorDumpHubVariableAction(HubAction action, HubContentData data)
    {
        PlayerCardData ad = Singleton<GameData>.Instance.cards.Find((PlayerCardData card) => { return card.cardID == action.ID; });
        if (ad == null) return;

        if (action.randomizeCardUnlock && !data.isMainLevelScript)
        {
            // The HUB script has information about what this level can actually give
            // This is used in the special case that you want to override something that should be random - this way the hub can communicate back if we have a card unlocked
            // or not and we can replace it with a random card of the right type based on whats already unlocked

            // First match
            if (!action.forceRandomOverride)
            {
                if (hubVariables.ContainsKey(ad.cardID))
                {
                    hubVariables[ad.cardID] = 1;
                }
                else hubVariables.Add(ad.cardID, 1);
            }
            // Second match
            else
            {
                if (hubVariables.ContainsKey(ad.randomSlot.ToString()))
                {
                    hubVariables[ad.randomSlot.ToString()] = 1;
                }
                else hubVariables.Add(ad.randomSlot.ToString(), 1);
            }
        }
        else
        {
            if (hubVariables.ContainsKey(ad.cardID))
            {
                hubVariables[ad.cardID] =  (action.defaultState == HubAction.ActionState.Enabled ? 1 : 0);
            }
            else hubVariables.Add(ad.cardID, action.defaultState == HubAction.ActionState.Enabled ? 1 : 0);

            // Always clear this out just in case
            hubVariables[ad.randomSlot.ToString()] = 0;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void OnCollectibleCollect(LevelData ld)
  {
    if (ld == null)
    {
      Debug.LogError("Tried to collect collectible but no level data was set on current level");
      return;
    }

    // Already reported
    if (GameDataManager.OnCollectibleTryReport(ld, GameDataManager.CollectibleReportType.Staging) == false)
    {
      Debug.LogWarning("Tried to collect collectible but it's already reported. We're not going to increment the value");
      return;
    }

    Debug.Log($"OnCollectibleCollect for {ld.levelID} type {ld.collectible}");
    GameDataManager.saveData.IncrementCollectible(ld.collectible);
    GameDataManager.SaveGame();
  }

  /// <returns>True if you're the first report, false if it already exists</returns>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public static bool OnCollectibleTryReport(LevelData ld, GameDataManager.CollectibleReportType type)
  {
    if (GameDataManager.collectibleStats.ContainsKey(ld) == false)
    {
      var report = new GameDataManager.CollectibleReport();
      report.level = ld;
      GameDataManager.collectibleStats.Add(ld, report);
    }

    return collectibleStats[ld].OnCollectibleReported(type);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static string GetPowerPrefsPath()
    {
        return Path.Combine(Application.persistentDataPath, POWERPREFS_KEY);
    }
    
  [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ReadPowerPrefs(System.Action<string> callback)
    {
        string path = GetPowerPrefsPath();

        if (!File.Exists(path))
        {
            callback.Invoke("");
            return;
        }

        callback.Invoke(File.ReadAllText(path));
    }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static void DeserializePowerPrefs(string result, System.Action callback)
    {
        if (result == "")
        {
            Debug.Log("No data saved, loading empty file");
            
            TextAsset saveDataAsset = Resources.Load<TextAsset>("GameData/dataPower");
            powerPrefs = JsonConvert.DeserializeObject<PowerUserPrefs>(saveDataAsset.text);

            (CampaignData.instance as MissionSelector.IContentProvider).UpdateLockStateWithCooldownTimers();

            callback.Invoke();
            return;
        }

        result = StringCipher.Decrypt(result, StringCipher.SaveDataEncryptionKey);
        powerPrefs = JsonConvert.DeserializeObject<PowerUserPrefs>(result);
        OnReadPowerPrefsComplete(powerPrefs, callback);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void OnReadPowerPrefsComplete(PowerUserPrefs data, System.Action callback)
    {
        powerPrefs = data;

        (CampaignData.instance as MissionSelector.IContentProvider).UpdateLockStateWithCooldownTimers();

        callback();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LoadPowerPrefs(System.Action callback)
    {
        ReadPowerPrefs((string result) => { DeserializePowerPrefs(result, callback); });
    }
}
