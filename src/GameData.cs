/*
 * Holds the game's authored content (campaigns of missions with main levels and sidequests,
 * unlisted levels, cards, lore unlock entries, render pipeline assets, medal sprites) and answers
 * progress questions by joining it with the player's save state in GameDataManager.saveData and
 * the "CAMPAIGN" PlayerPrefs key. Most progress queries read the campaign index from that key and
 * the current mission index from saveData.mission. They bound-check both, then turn the saved
 * mission ID back into its MissionData through GetMission. Level totals and completion counts walk
 * campaigns, missions, main levels and then sidequests in the same nested order. Saved per-mission
 * medal arrays store main levels first and sidequests after them. Lore queries treat entry 0 of
 * loreUnlockInfo as reserved, so the next unlock sits at the saved index plus one, and scoring
 * turns summed level times and missed-level counts into global and level-rush scores.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using System.Runtime.CompilerServices;

[CreateAssetMenu(fileName = "gamedata.asset", menuName = "Gallanex/Game Data")]
public partial class GameData : ScriptableObject
{
    /// <summary>
    /// Walked in list order by every level total, completion count and ID listing below, so index i
    /// here lines up with saveData.level[i] and saveData.medals[i].
    /// </summary>
    public List<CampaignData> campaigns;

    /// <summary>
    /// Levels outside any mission; they are added to GetNumLevels, the global score and the
    /// optional part of the ID list, but never to completion counts or medal data.
    /// </summary>
    public List<LevelData> unlistedLevels;

    /// <summary>
    /// Looked up by asset name in GetCard; GetStoreCards returns a copy of this list.
    /// </summary>
    public List<PlayerCardData> cards;
    /// <summary>
    /// Searched only as GetCard's fallback, keyed by a lore entry's LORE_ID rather than by the
    /// requested card.
    /// </summary>
    public List<PlayerCardData> randomCards;

    /// <summary>
    /// Entry 0 is reserved, so the unlock following saved index n lives at n + 1; with Count 5,
    /// saved index 4 means everything is unlocked.
    /// </summary>
    public List<LoreUnlockInfo> loreUnlockInfo;

    /// <summary>
    /// Chosen by shadow quality setting; each tier has a single PC asset.
    /// </summary>
    public RenderPipelineAsset highShadow_PC;
    public RenderPipelineAsset medShadow_PC;
    public RenderPipelineAsset lowShadow_PC;

    public int moneyBronze;
    public int moneySilver;
    public int moneyGold;
    public int moneyAce;

    /// <summary>
    /// GetSpriteForMedal falls back to the None sprite for any medal value other than Bronze,
    /// Silver, Gold or Ace.
    /// </summary>
    public Sprite medalSprite_None;
    public Sprite medalSprite_Bronze;
    public Sprite medalSprite_Silver;
    public Sprite medalSprite_Gold;
    public Sprite medalSprite_Ace;
    public Sprite medalSprite_Sidequest;
    public Sprite medalSprite_Dev;

    public TextAsset editorUserPrefs;

    /// <summary>
    /// A compile-time constant, so platform checks against it are fixed per build.
    /// </summary>
    public const Platform currentPlatform = Platform.STEAM;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool DoesPlayerHaveEnoughLoreMoneyForNextUnlock()
    {
        // Once all lore is unlocked there is nothing left to pay for, so the check passes without
        // touching the balance.
        if (GameDataManager.GetHasAllTheLore()) return true;

        // +1 to account for first entry, which is the power user pref
        if (GameDataManager.saveData.currLoreUnlockIndex + 1 >= loreUnlockInfo.Count)
        {
            Debug.LogError("Attempted to access lore unlock index " + (GameDataManager.saveData.currLoreUnlockIndex + 1) + " which is larger than info array size " + loreUnlockInfo.Count + " !");
            return false;
        }

        // Compares the external balance against the cost of entry currLoreUnlockIndex + 1, which
        // the guard above has just shown to be in range.
        return BribevioActionHandler.Instance.GetBalance() >= GetRequiredLoreMoneyForNextUnlock();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Sprite GetSpriteForMedal(int medal)
    {
        // The int is cast straight to the enum, so any value outside the four medal cases gets the
        // None sprite.
        switch ((Medals)medal)
        {
            case Medals.Bronze: return medalSprite_Bronze;
            case Medals.Silver: return medalSprite_Silver;
            case Medals.Gold: return medalSprite_Gold;
            case Medals.Ace: return medalSprite_Ace;
            default: return medalSprite_None;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool HasPlayerUnlockedAllLore()
    {
        // Equality rather than >=, so a saved index beyond Count - 1 does not count as all
        // unlocked; the range guards in the other lore methods catch that case instead.
        return GameDataManager.saveData.currLoreUnlockIndex == loreUnlockInfo.Count - 1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetRequiredLoreMoneyForNextUnlock()
    {
        // Returns 0 both when everything is unlocked and when the index is out of range, so
        // callers cannot tell these cases apart by the value alone.
        if (GameDataManager.GetHasAllTheLore()) return 0;

        // +1 to account for first entry, which is the power user pref
        if (GameDataManager.saveData.currLoreUnlockIndex + 1 >= loreUnlockInfo.Count)
        {
            Debug.LogError("Attempted to access lore unlock index " + (GameDataManager.saveData.currLoreUnlockIndex + 1) + " which is larger than info array size " + loreUnlockInfo.Count + " !");
            return 0;
        }

        return loreUnlockInfo[GameDataManager.saveData.currLoreUnlockIndex + 1].requiredLoreMoney;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetNextLoreUnlockID()
    {
        // An empty string stands for "no next unlock" here and in the out-of-range branch.
        if (GameDataManager.GetHasAllTheLore()) return "";

        // +1 to account for first entry, which is the power user pref
        if (GameDataManager.saveData.currLoreUnlockIndex + 1 >= loreUnlockInfo.Count)
        {
            Debug.LogError("Attempted to access lore unlock index " + (GameDataManager.saveData.currLoreUnlockIndex + 1) + " which is larger than info array size " + loreUnlockInfo.Count + " !");
            return "";
        }

        return loreUnlockInfo[GameDataManager.saveData.currLoreUnlockIndex + 1].LORE_ID;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetActionIDForLoreUnlock(int unlockIndex)
    {
        // +1 to account for first entry, which is the power user pref
        if (unlockIndex + 1 >= loreUnlockInfo.Count)
        {
            Debug.LogError("Attempted to access lore unlock index " + (unlockIndex + 1) + " which is larger than info array size " + loreUnlockInfo.Count + " !");
            return "";
        }

        return loreUnlockInfo[unlockIndex + 1].LORE_ACTION_ID;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PlayerCardData GetCard(string cardID)
    {
        // Matches on the asset's object name, not on cardID.
        PlayerCardData card = cards.Find((PlayerCardData c) => { return c.name == cardID; });
        if (card != null) return card;

        // added 2 to skip past stored lore
        if (loreUnlockInfo.Count <= GameDataManager.saveData.currLoreUnlockIndex + 2)
        {
            Debug.LogError("Tried to read LoreUnlockInfo at index " + (GameDataManager.saveData.currLoreUnlockIndex + 2) + " which is larger than the info size of " + loreUnlockInfo.Count + " !");
            return null;
        }

        // The result depends only on save state, not on cardID, so any ID missing from cards
        // resolves to the same random card; null comes back when no random card has that LORE_ID.
        card = randomCards.Find((PlayerCardData c) => { return c.name == loreUnlockInfo[GameDataManager.saveData.currLoreUnlockIndex + 2].LORE_ID; });
        return card;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<PlayerCardData> GetStoreCards()
    {
        // A new list, so callers can reorder or filter it without changing the asset's cards list.
        List<PlayerCardData> storeCards = new List<PlayerCardData>(cards);

        return storeCards;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsCurrentLevelPartOfInProgressMission()
    {
        // Outside a loaded level there is no LevelInfo, and the check reports true so lore gating
        // does not block.
        if(LevelInfo.instance == null)
        {
            Debug.LogWarning("Attempted to run lore unlock check without level info! Make sure you are running this in game!");
            return true;
        }

        return IsLevelPartOfInProgressMission(LevelInfo.instance.Level_Data);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsLevelPartOfInProgressMission(LevelData levelData)
    {
        // -1 is the "no campaign chosen" value that DeserializePlayerSaveData writes for a fresh
        // save.
        int currentCampaign = PlayerPrefs.GetInt("CAMPAIGN", -1);
        if (currentCampaign < 0 || currentCampaign >= GameDataManager.saveData.mission.Length) return false;

        int currentMission = GameDataManager.saveData.mission[currentCampaign];
        // The mission index must fall inside the saved mission list for this campaign, or the
        // mission is treated as not in progress.
        if (currentMission < 0 || currentMission >= GameDataManager.saveData.level[currentCampaign].missions.Count) return false;

        // The saved entry's missionID is resolved through GetMission, so the saved list order can
        // differ from the authored missions order.
        MissionData md = GetMission(GameDataManager.saveData.level[currentCampaign].missions[currentMission].missionID);
        if (md == null) return false;

        // just in the off chance that there are overlaps
        bool partOfMission = false;
        // Compares by levelID, not by reference, so a level asset shared by two missions still
        // matches.
        foreach(LevelData level in md.levels)
        {
            if (levelData.levelID == level.levelID)
            {
                partOfMission = true;
                break;
            }
        }

        // A sidequest level also counts while the archive is pinned to the current mission index.
        bool partOfSidequestMission = levelData.isSidequest && GameDataManager.saveData.archiveMission == currentMission;
        return partOfMission || partOfSidequestMission;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UnlockArchiveForPreviousMission()
    {
        int currentCampaign = PlayerPrefs.GetInt("CAMPAIGN", -1);
        if (currentCampaign < 0 || currentCampaign >= GameDataManager.saveData.mission.Length) return;

        // Stores one less than the current mission because IsArchiveUnlockedForPreviousMission
        // adds one before reading; at mission 3 it stores 2, and the check then reads mission 3.
        GameDataManager.saveData.archiveMission = GameDataManager.saveData.mission[currentCampaign] - 1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsArchiveUnlockedForCurrentLevel()
    {
        // Reads LevelInfo.instance without a null check, unlike
        // IsCurrentLevelPartOfInProgressMission, so it needs a loaded level.
        return IsArchiveUnlockedForLevel(LevelInfo.instance.Level_Data);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsArchiveUnlockedForLevel(LevelData levelData)
    {
        // Levels flagged to ignore the archive key are open whatever the medal state.
        if (levelData.rewardModifier == LevelData.RewardModifier.IGNORE_ARCHIVE_KEY) return true;

        return IsArchiveUnlockedForCurrentMission() || IsArchiveUnlockedForPreviousMission();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsArchiveUnlockedForCurrentMission()
    {
        int currentCampaign = PlayerPrefs.GetInt("CAMPAIGN", -1);
        if (currentCampaign < 0 || currentCampaign >= GameDataManager.saveData.mission.Length) return false;

        int currentMission = GameDataManager.saveData.mission[currentCampaign];
        if (currentMission < 0 || currentMission >= GameDataManager.saveData.level[currentCampaign].missions.Count) return false;

        MissionData md = GetMission(GameDataManager.saveData.level[currentCampaign].missions[currentMission].missionID);
        if (md == null) return false;

        // Both parts must hold: the authored mission must offer an Ace medal, and slot 2 of the
        // saved medal array for this mission must already hold Ace.
        bool partOfMission = md.HasMedal(Medals.Ace) && GameDataManager.saveData.medals[currentCampaign].missions[currentMission].medals[2] == (int)Medals.Ace;
        return partOfMission;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsArchiveUnlockedForPreviousMission()
    {
        int currentCampaign = PlayerPrefs.GetInt("CAMPAIGN", -1);
        if (currentCampaign < 0 || currentCampaign >= GameDataManager.saveData.mission.Length) return false;

        int currentMission = GameDataManager.saveData.archiveMission;
        // The prefix increment happens before the comparison, so both the bound check and the
        // medal read use archiveMission + 1; with archiveMission -1 the check reads mission 0.
        return GameDataManager.saveData.level[currentCampaign].missions.Count > ++currentMission && GameDataManager.saveData.medals[currentCampaign].missions[currentMission].medals[2] == (int)Medals.Ace;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public long CalculateIncompleteLevelCostMilliseconds(int incompleteLevelCounter)
    {
        // Grows with the square of missed levels: 1 adds 10000 ms, 3 add 90000 ms, 0 adds nothing.
        return 10000 * (long)System.Math.Pow(incompleteLevelCounter, 2);
    }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetGlobalNeonScore(out int numberOfCompletedLevels)
  {
    // Summed as an int, so a very large total of level times can overflow.
    var time = 0;
    List<LevelInformation> levels = new List<LevelInformation>();
    for (int i = 0; i < campaigns.Count; i++)
    {
      CampaignData campaignData = campaigns[i];
      for (int j = 0; j < campaignData.missions.Length; j++)
      {
        MissionData missionData = campaignData.missions[j];
        for (int k = 0; k < missionData.levels.Length; k++)
        {
          LevelData levelData = missionData.levels[k];
          // Main levels and sidequests are both collected, and unlisted levels follow below,
          // matching the set GetNumLevels counts with its default arguments.
          levels.Add(GetLevelInformation(levelData));
        }
        for (int k = 0; k < missionData.sidequests.Length; k++)
        {
          LevelData levelData = missionData.sidequests[k];
          levels.Add(GetLevelInformation(levelData));
        }
      }
    }
    for (int k = 0; k < unlistedLevels.Count; k++)
    {
      LevelData levelData = unlistedLevels[k];
      levels.Add(GetLevelInformation(levelData));
    }
    var levelCount = 0;
    foreach (var x in levels)
    {
      // Levels without a medal count as not completed and add no time; they are charged later
      // through the missed-level term.
      if (x.medal == (int)Medals.None)
      {
        continue;
      }
      levelCount++;
      time += x.time;
    }
    numberOfCompletedLevels = levelCount;
    // The summed times are divided by 10 to fit the centisecond parameter; 123450 becomes 12345.
    return GetParsedGlobalNeonScore(time / 10, levelCount);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void PrintLevels()
  {
    // Lists main and unlisted levels only, unlike GetGlobalNeonScore, which also takes sidequests.
    List<LevelInformation> levels = new List<LevelInformation>();
    for (int i = 0; i < campaigns.Count; i++)
    {
      CampaignData campaignData = campaigns[i];
      for (int j = 0; j < campaignData.missions.Length; j++)
      {
        MissionData missionData = campaignData.missions[j];
        for (int k = 0; k < missionData.levels.Length; k++)
        {
          LevelData levelData = missionData.levels[k];
          levels.Add(GetLevelInformation(levelData));
        }
      }
    }
    for (int k = 0; k < unlistedLevels.Count; k++)
    {
      LevelData levelData = unlistedLevels[k];
      levels.Add(GetLevelInformation(levelData));
    }
    foreach (var x in levels)
    {
      if (x.medal == (int)Medals.None)
      {
        continue;
      }
      Debug.Log($"{x.levelData.levelID}, time: {x.time}, Medal: {x.medal}");
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetNumLevels(bool includeNeonQuests = true, bool includeRelationshipQuests = true)
  {
    int x = 0;
    // A null campaigns list gives 0 before unlisted levels are reached.
    if (campaigns == null) return x;
    for (int i = 0; i < campaigns.Count; i++)
    {
      for (int j = 0; j < campaigns[i].missions.Length; j++)
      {
        x += campaigns[i].missions[j].levels.Length;
        for (int k = 0; k < campaigns[i].missions[j].sidequests.Length; k++)
        {
          bool allowed = false;
          LevelData ld = campaigns[i].missions[j].sidequests[k];
          // Relationship sidequests obey the second flag and every other type the first, so
          // GetNumLevels(false, false) counts main and unlisted levels only.
          if (ld.type == LevelData.LevelType.RELATIONSHIP)
          {
            allowed = includeRelationshipQuests;
          }
          else
          {
            allowed = includeNeonQuests;
          }
          if (allowed)
          {
            x++;
          }
        }
      }
    }
    // A null unlistedLevels list returns the campaign total alone.
    if (unlistedLevels == null) return x;
    x += unlistedLevels.Count;
    return x;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetNumSidequestsCompleted()
  {
        int x = 0;
        for (int i = 0; i < campaigns.Count; i++)
        {
            for (int j = 0; j < campaigns[i].missions.Length; j++)
            {
                for (int k = 0; k < campaigns[i].missions[j].sidequests.Length; k++)
                {
                    // Sidequest medals sit after the mission's main levels in the saved array;
                    // with 3 main levels, sidequest 1 is read from slot 4.
                    if (GameDataManager.saveData.level[i].missions[j].medals[k + campaigns[i].missions[j].levels.Length] != 0) x++;
                }
            }
        }
        return x;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetNumLevelsCompeleted(bool excludeSideQuests = false)
    {
        int x = 0;
        for (int i = 0; i < campaigns.Count; i++)
        {
            for (int j = 0; j < campaigns[i].missions.Length; j++)
            {
                for (int k = 0; k < campaigns[i].missions[j].levels.Length; k++)
                {
                    if (GameDataManager.saveData.level[i].missions[j].medals[k] != 0) x++;
                }

                // Skipping the sidequest loop here is what GetCompletionPercentage relies on to
                // get a main-only count.
                if (excludeSideQuests) continue;

                for (int k = 0; k < campaigns[i].missions[j].sidequests.Length; k++)
                {
                    if (GameDataManager.saveData.level[i].missions[j].medals[k + campaigns[i].missions[j].levels.Length] != 0) x++;
                }
            }
        }

        return x;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetCompletionPercentage(int numberOfIncompleteEntries = -1, bool sidequestsOnly = false)
    {
        // Both totals use default arguments, so they include every sidequest type, and the level
        // total also includes unlisted levels.
        int numberOfLevels = GetNumLevels();
        int numberOfCompletedEntries = GetNumLevelsCompeleted();

        // Subtracting the main-only counts leaves only sidequests: with 20 levels, 12 of them main
        // and unlisted, the level total becomes 8.
        if (sidequestsOnly)
        {
            numberOfLevels -= GetNumLevels(false, false);
            numberOfCompletedEntries -= GetNumLevelsCompeleted(true);
        }

        // The float division happens before flooring; with the default -1, 10 levels and 5
        // completed, 5 / 11 * 100 = 45.45 gives 45.
        return (int)Mathf.Floor((float)numberOfCompletedEntries / (numberOfLevels - numberOfIncompleteEntries) * 100);
    }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetParsedGlobalNeonScore(int timeInCentiseconds, int completedLevels)
  {
    // Sigmoid turns the centisecond total into the time part of the score.
    var timeTerm = Sigmoid(timeInCentiseconds, 60000, 30000, 1730, 4000);
    // The number of levels without a medal, measured against the same default GetNumLevels total.
    var completedTerm = GetNumLevels() - completedLevels;
    // If they missed, we really wanna punish them
    var missCostCurve = 150.0f * (completedTerm * completedTerm / 1.5f);
    // Rounded up so any fractional penalty still costs a point.
    return (int)Mathf.Ceil(timeTerm + missCostCurve);
  }
    
  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetParsedLevelRushScore(int timeInMilliseconds, int numberofIncompleteLevels)
  {
    // Widened to long so the quadratic penalty is added without int overflow; the sum is cast back
    // to int.
    var time = (long)timeInMilliseconds;
    var cost = CalculateIncompleteLevelCostMilliseconds(numberofIncompleteLevels);
    return (int)(time + cost);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public LevelInformation GetLevelInformation(LevelData data)
  {
    // GetLevelStats returns null for an empty levelID, and the reads below assume a value.
    LevelStats stats = GetLevelStats(data.levelID);
    LevelInformation info = new LevelInformation()
    {
      levelData = data,
      candyBag = stats.extra[2] >= 1,
      control = stats.extra[3] >= 1,
      glitch = stats.extra[4] >= 1,
      deaths = stats.extra[5],
      visitors = stats.extra[6],
      distractions = stats.extra[7] == -1 ? Distraction.NONE : (Distraction)stats.extra[7],
      time = stats.medals[0],
      medal = stats.medals[1]
    };

    return info;
  }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public CampaignData GetCurrentCampaign()
    {
        int campaignIndex = PlayerPrefs.GetInt("CAMPAIGN", -1);
        // With no campaign chosen, the first campaign is returned.
        if (campaignIndex == -1) return campaigns[0];

        return campaigns[campaignIndex];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool HasStartedCurrentMission()
    {
        int campaignIndex = PlayerPrefs.GetInt("CAMPAIGN", -1);
        if (campaignIndex < 0 || campaignIndex >= GameDataManager.saveData.mission.Length) return false;
        if (GameDataManager.saveData.mission[campaignIndex] < 0 || GameDataManager.saveData.mission[campaignIndex] >= GameDataManager.saveData.level[campaignIndex].missions.Count) return false;
        // Runs after the index guard, so it only adds a check for an empty list that the guard
        // already covers.
        if (GameDataManager.saveData.level[campaignIndex].missions.Count <= 0) return false;

        // A mission counts as started once its saved entry has any length.
        return GameDataManager.saveData.level[campaignIndex].missions[GameDataManager.saveData.mission[campaignIndex]].Length > 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public StoryStatus GetStoryStatus()
    {
        // If player hasn't even started a mission return right away
        if(!HasStartedCurrentMission())
        {
            // if theres no completed missions at all just return that (handles mission complete check too)
            if (PlayerPrefs.GetInt("CAMPAIGN", -1) < 0) return StoryStatus.NoMission;
            if (GameDataManager.saveData.mission[PlayerPrefs.GetInt("CAMPAIGN", -1)] <= 0) return StoryStatus.NoMission;

            // if previous mission is complete return that
            if (IsMissionComplete(GetMission(GameDataManager.saveData.level[PlayerPrefs.GetInt("CAMPAIGN", -1)].missions[GameDataManager.saveData.mission[PlayerPrefs.GetInt("CAMPAIGN", -1)] - 1].missionID))) return StoryStatus.MissionComplete;

            return StoryStatus.NoMission;
        }


        // Need to check next mission first, since it wipes the missionLevels whenever a player opens a new mission

        // The next mission will appear to be completed
        if (IsCurrentMissionComplete())
        {
            return StoryStatus.MissionComplete;
        }

        // If player has a mission but hasn't finished the first level, return that
        if(!HasCompletedFirstLevelInCurrentMission())
        {
            return StoryStatus.MissionInProgress;
        }

        return StoryStatus.MissionStarted;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool HasCompletedFirstLevelInCurrentMission()
    {
        for(int i = 0; i < GameDataManager.saveData.level[PlayerPrefs.GetInt("CAMPAIGN", -1)].missions[GameDataManager.saveData.mission[PlayerPrefs.GetInt("CAMPAIGN", -1)]].levels.Length; ++i)
        {
            if (GameDataManager.saveData.level[PlayerPrefs.GetInt("CAMPAIGN", -1)].missions[GameDataManager.saveData.mission[PlayerPrefs.GetInt("CAMPAIGN", -1)]].levels[i] != "") return false;
        }

        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public LevelData GetCurrentStoryLevelData()
    {
        // A negative mission index means no story mission, so null is returned; the campaign index
        // itself is not checked.
        if (GameDataManager.saveData.mission[PlayerPrefs.GetInt("CAMPAIGN", -1)] < 0) return null;
        MissionData mission = GetMission(campaigns[PlayerPrefs.GetInt("CAMPAIGN", -1)].missions[GameDataManager.saveData.mission[PlayerPrefs.GetInt("CAMPAIGN", -1)]].ID);
        // The saved entry's Length is the position reached: below the main level count it picks
        // that main level, otherwise a sidequest at the offset; with 3 main levels and Length 4 it
        // returns sidequests[1].
        return GameDataManager.saveData.level[PlayerPrefs.GetInt("CAMPAIGN", -1)].missions[GameDataManager.saveData.mission[PlayerPrefs.GetInt("CAMPAIGN", -1)]].Length < mission.levels.Length ? mission.levels[GameDataManager.saveData.level[PlayerPrefs.GetInt("CAMPAIGN", -1)].missions[GameDataManager.saveData.mission[PlayerPrefs.GetInt("CAMPAIGN", -1)]].Length] : mission.sidequests[GameDataManager.saveData.level[PlayerPrefs.GetInt("CAMPAIGN", -1)].missions[GameDataManager.saveData.mission[PlayerPrefs.GetInt("CAMPAIGN", -1)]].Length - mission.levels.Length];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public LevelData GetNextArchiveLevel()
    {
        int campaign = PlayerPrefs.GetInt("CAMPAIGN", -1);
        // Reads the first sidequest of the mission after the archived index, the same mission
        // IsArchiveUnlockedForPreviousMission checks.
        return GetMission(campaigns[campaign].missions[GameDataManager.saveData.archiveMission + 1].ID).sidequests[0];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetCurrentStoryLevel()
    {
        return GetCurrentStoryLevelData().levelID;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetFarthestCompletedStoryMission()
    {
        // Returns the raw saved mission index for the current campaign, with no bounds check on
        // the campaign index.
        return GameDataManager.saveData.mission[PlayerPrefs.GetInt("CAMPAIGN", -1)];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetCurrentStoryMission(bool getPreviousInstead = false)
    {
        // If there's an active mission, return it
        int currMission = GameDataManager.saveData.mission[PlayerPrefs.GetInt("CAMPAIGN", -1)] > -1 && HasStartedCurrentMission()
            ? GameDataManager.saveData.mission[PlayerPrefs.GetInt("CAMPAIGN", -1)]
            : GameDataManager.saveData.mission[PlayerPrefs.GetInt("CAMPAIGN", -1)] - 1;

        // adjust to previous if needed
        if (getPreviousInstead) currMission -= 1;

        // Resolving the authored ID through GetMission and reading its ID back returns the same ID
        // whenever a match exists.
        return GetMission(campaigns[PlayerPrefs.GetInt("CAMPAIGN", -1)].missions[currMission].ID).ID;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<CampaignData> GetCampaigns()
    {
        return campaigns;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CampaignData GetCampaign(string campaignID)
    {
        return campaigns.Find((CampaignData data) => { return data.ID == campaignID; });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public MissionData GetMission(string missionID)
    {
        foreach (CampaignData campaign in campaigns)
        {
            // Returns the first match across all campaigns; null only if no campaign has the ID.
            MissionData data = campaign.missions.ToList().Find((MissionData mdata) => { return mdata.ID == missionID; });
            if (data != null) return data;
        }

        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public LevelData GetLevelData(string levelID)
    {
        foreach(CampaignData campaign in campaigns)
        {
            foreach(MissionData mission in campaign.missions)
            {
                // Searches main levels before sidequests within each mission, then unlisted
                // levels; the first match wins.
                LevelData res = mission.levels.ToList().Find((LevelData data) => { return levelID == data.levelID; });
                if (res != null) return res;

                res = mission.sidequests.ToList().Find((LevelData data) => { return levelID == data.levelID; });
                if (res != null) return res;
            }
        }

        LevelData levelData = unlistedLevels.Find((LevelData data) => { return levelID == data.levelID; });
        // Find returns null when no level has this ID.
        return levelData;
    }

    /// <summary>
    /// Counts the medals of each type earned in the last campaign being played.
    /// </summary>
    /// <returns>An integer array with the number of medals of each type earned in the last campaign being played.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int[] GetMedalData(string missionID = "")
    {
        // A missing or negative campaign key is clamped to campaign 0, unlike the other queries,
        // which give up on -1.
        int campaign = Mathf.Max(PlayerPrefs.GetInt("CAMPAIGN", 0), 0);
        CampaignData campaignData = campaigns[campaign];

        List<int> medals = new List<int>() { 0, 0, 0, 0 };


        for (int i = 0; i < campaignData.missions.Length; i++)
        {
            MissionData missionData = campaignData.missions[i];
            // An empty missionID disables the filter and counts every mission in the campaign.
            if (missionID != missionData.ID && missionID != "") continue;

            for (int j = 0; j < missionData.levels.Length; j++)
            {
                // Only main levels are read; sidequest slots after levels.Length are skipped.
                int medalIndex = GameDataManager.saveData.level[campaign].missions[i].medals[j];
                // A medal value v above 0 bumps slot v - 1; 0 means no medal and is skipped.
                if (medalIndex > 0) medals[medalIndex - 1]++;
            }
        }

        return medals.ToArray();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int[] GetMedalData()
    {
        return GetMedalData("");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int[] GetCollectibleData()
  {
    // Integer division: 41 levels give 20 caches.
    var numCaches = GetNumLevels() / 2;
    // Derived from the same total: 41 levels give 34 action figures.
    var numActionFigures = GetNumLevels() - 7;

    // A missing array or one sized for a different CollectibleType.COUNT is replaced by a zeroed
    // array.
    if (GameDataManager.saveData.storedCollectibles == null
      || GameDataManager.saveData.storedCollectibles.Length != (int)CollectibleType.COUNT)
    {
      GameDataManager.saveData.storedCollectibles = new int[(int)CollectibleType.COUNT];
    }

    // Order is candy bags, action figures and cache drives collected, then the two totals; callers
    // index by position.
    return new int[] {
      GameDataManager.saveData.storedCollectibles[(int)CollectibleType.CandyBag],
      GameDataManager.saveData.storedCollectibles[(int)CollectibleType.ActionFigure],
      GameDataManager.saveData.storedCollectibles[(int)CollectibleType.CacheDrive],
      numActionFigures, // Count of total action figures
      numCaches, // Count of total cache drives
    };
  }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetGoldMedals(string missionID = "")
    {
        // Slot 2 is the third counter from GetMedalData, read here as the gold count.
        return GetMedalData(missionID)[2];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetGoldMedals()
    {
        return GetGoldMedals("");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetAceMedals()
    {
        return GetMedalData("")[3];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool GetHasAllAceMedals()
    {
        // True at 7 or more Ace medals in the current campaign's main levels.
        return GetAceMedals() >= 7;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetNeonRankForDisplay()
    {
        return GetNeonRankForDisplay(GetGoldMedals());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetNeonRank()
    {
        return GetNeonRank(GetGoldMedals());
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetNeonRankForDisplay(int medals)
    {
        int rank;

        // Bands are 0-1 gives 0, 2 gives 1, 3-4 give 2, 5-6 give 3, 7-10 give 4, 11-12 give 5,
        // 13-17 give 6, and 18 or more give 7; negative counts also give 0.
        if (medals < 2)
        {
            rank = 0;
        }
        else if (medals >= 2 && medals < 3) // Intern
        {
            rank = 1;
        }
        else if (medals >= 3 && medals < 5) // Apprintice
        {
            rank = 2;
        }
        else if (medals >= 5 && medals < 7) // Hire
        {
            rank = 3;
        }
        else if (medals >= 7 && medals < 11) // Professional
        {
            rank = 4;
        }
        else if (medals >= 11 && medals < 13) // Master
        {
            rank = 5;
        }
        else if (medals >= 13 && medals < 18) // Grand Master
        {
            rank = 6;
        }
        else if (medals >= 18) // Elite Master
        {
            rank = 7;
        }
        else
        {
            rank = 0;
        }

        return rank;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetNeonRank(int medals)
    {
        int rank;

        // Bands are 4-6 gives 1, 7-13 give 2, 14-20 give 3, 21-26 give 4, 27-32 give 5, 33-39 give
        // 6 and 40 or more give 7; counts from 0 to 3 reach rank 0 through the first branch or the
        // final else.
        if (medals < 2)
        {
            rank = 0;
        }
        else if (medals >= 4 && medals < 7) // Intern
        {
            rank = 1;
        }
        else if (medals >= 7 && medals < 14) // Apprintice
        {
            rank = 2;
        }
        else if (medals >= 14 && medals < 21) // Hire
        {
            rank = 3;
        }
        else if (medals >= 21 && medals < 27) // Professional
        {
            rank = 4;
        }
        else if (medals >= 27 && medals < 33) // Master
        {
            rank = 5;
        }
        else if (medals >= 33 && medals < 40) // Grand Master
        {
            rank = 6;
        }
        else if (medals >= 40) // Elite Master
        {
            rank = 7;
        }
        else
        {
            rank = 0;
        }

        return rank;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetLevelDataIDs()
  {
    // Built by repeated concatenation into a string of quoted IDs separated by ", ", covering
    // campaign levels only.
    string output = "";

    for (int i = 0; i < campaigns.Count; i++)
    {
      CampaignData campaignData = campaigns[i];
      for (int j = 0; j < campaignData.missions.Length; j++)
      {
        MissionData missionData = campaignData.missions[j];
        for (int k = 0; k < missionData.levels.Length; k++)
        {
          LevelData levelData = missionData.levels[k];
          output += "\"" + levelData.levelID + "\"";
          if (k < missionData.levels.Length - 1) output += ", ";
        }
        for (int k = 0; k < missionData.sidequests.Length; k++)
        {
          LevelData levelData = missionData.sidequests[k];
          output += "\"" + levelData.levelID + "\"";
          if (k < missionData.sidequests.Length - 1) output += ", ";
        }
        // A separator is added between missions but not between campaigns.
        if (j < campaignData.missions.Length - 1) output += ", ";
      }
    }
    return output;
  }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<LevelData> GetLevelData()
    {
        List<LevelData> levelData = new List<LevelData>();

        for (int i = 0; i < campaigns.Count; i++)
        {
            CampaignData campaignData = campaigns[i];
            for (int j = 0; j < campaignData.missions.Length; j++)
            {
                MissionData missionData = campaignData.missions[j];
                for (int k = 0; k < missionData.levels.Length; k++)
                {
                    LevelData data = missionData.levels[k];
                    // Null slots in the authored arrays are skipped here and in the two list
                    // builders below.
                    if (data == null) continue;

                    levelData.Add(data);
                }
            }
        }
        
        return levelData;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<LevelData> GetSidequestData()
    {
        List<LevelData> levelData = new List<LevelData>();

        for (int i = 0; i < campaigns.Count; i++)
        {
            CampaignData campaignData = campaigns[i];
            for (int j = 0; j < campaignData.missions.Length; j++)
            {
                MissionData missionData = campaignData.missions[j];
                for (int k = 0; k < missionData.sidequests.Length; k++)
                {
                    LevelData data = missionData.sidequests[k];
                    if (data == null) continue;

                    levelData.Add(data);
                }
            }
        }
        
        return levelData;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<string> GetLevelDataIDsList(bool unlisted)
    {
        List<string> output = new List<string>();

        for (int i = 0; i < campaigns.Count; i++)
        {
            CampaignData campaignData = campaigns[i];
            for (int j = 0; j < campaignData.missions.Length; j++)
            {
                MissionData missionData = campaignData.missions[j];
                for (int k = 0; k < missionData.levels.Length; k++)
                {
                    LevelData data = missionData.levels[k];
                    if (data == null) continue;

                    output.Add(data.levelID);
                }
                for (int k = 0; k < missionData.sidequests.Length; k++)
                {
                    LevelData data = missionData.sidequests[k];
                    if (data == null) continue;

                    output.Add(data.levelID);
                }
            }
        }

        // Unlisted levels are added only on request, after all campaign levels.
        if (unlisted)
        {
            for (int k = 0; k < unlistedLevels.Count; k++)
            {
                LevelData data = unlistedLevels[k];
                if (data == null) continue;

                output.Add(data.levelID);
            }
        }

        return output;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public LevelStats GetLevelStats(string levelID)
    {
        // An empty ID is rejected with an error and null before the save data search.
        if (levelID == "")
        {
            Debug.LogError("Tried to get level stats for level with no name");
            return null;
        }

        // Delegates to GameDataManager, which searches the saved level lists and builds stats from
        // the matching authored level.
        return GameDataManager.GetLevelStats(levelID);
    }
}
