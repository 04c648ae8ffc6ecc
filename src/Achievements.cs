/*
 * Keeps the game's achievement and stat ID strings, an in-memory map of which achievement keys are
 * unlocked, and the checks that derive unlocks from state held in PlayerBrain, GameOverseer,
 * CharacterStats and Progression. SyncAchievements is the entry point: it first rebuilds
 * achievementProgress from the platform export in SynAchievementsInternal, then runs every Sync*
 * check, each returning true only when SetAchievement newly flips a key. While
 * GameOverseer.Instance exists, keys are decimal platform indexes, the same "0", "1" form the
 * rebuild writes. The Increment* methods bump counter stats that the threshold checks read later,
 * gated by cheat detection unless forced.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Entirely static, so achievementProgress and the initialized flag are shared by every caller for
/// the life of the process.
/// </summary>
public static class Achievements
{
    /// <summary>
    /// Set by the first Initialize call; without it every later call would append all the IDs to
    /// achievementIDs again.
    /// </summary>
    public static bool initialized = false;

    /// <summary>
    /// Achievement keys; SyncMissionCompleteAchievements pairs each of the first eleven with
    /// mission constants and a world name, and sets the twelfth whenever the completed-missions
    /// list is not empty.
    /// </summary>
    public static string A_MISSION_1_ID = "A_MISSION_1";
    public static string A_MISSION_2_ID = "A_MISSION_2";
    public static string A_MISSION_3_ID = "A_MISSION_3";
    public static string A_MISSION_4_ID = "A_MISSION_4";
    public static string A_MISSION_5_ID = "A_MISSION_5";
    public static string A_MISSION_6_ID = "A_MISSION_6";
    public static string A_MISSION_7_ID = "A_MISSION_7";
    public static string A_MISSION_8_ID = "A_MISSION_8";
    public static string A_MISSION_9_ID = "A_MISSION_9";
    public static string A_MISSION_10_ID = "A_MISSION_10";
    public static string A_MISSION_11_ID = "A_MISSION_11";
    public static string A_MISSION_12_ID = "A_MISSION_12";
    public static string A_GAME_BEATEN_ID = "A_GAME_BEATEN";
    public static string A_GOOD_ENDING_ID = "A_GOOD_ENDING";
    public static string A_OFF_MAP_STOMP_ID = "A_OFF_MAP_STOMP";
    public static string A_VENDING_MACHINE_ID = "A_VENDING_MACHINE";
    public static string A_ALL_MEMORIES_ID = "A_ALL_MEMORIES";
    public static string A_100_PERCENT_ID = "A_100_PERCENT";

    /// <summary>
    /// Per-colour keys; SyncCharacterFirstMemory and SyncCharacterQuests choose among the red,
    /// yellow and violet groups by an actor's selection type 0, 1 or 2.
    /// </summary>
    public static string A_FIRST_RED_MEM = "A_FIRST_RED_MEM";
    public static string A_COMPLETE_RED_REL = "A_COMPLETE_RED_REL";
    public static string A_COMPLETE_ALL_RED_LEVELS = "A_COMPLETE_ALL_RED_LEVELS";

    public static string A_FIRST_YELLOW_MEM = "A_FIRST_YELLOW_MEM";
    public static string A_COMPLETE_YELLOW_REL = "A_COMPLETE_YELLOW_REL";
    public static string A_COMPLETE_ALL_YELLOW_LEVELS = "A_COMPLETE_ALL_YELLOW_LEVELS";

    public static string A_FIRST_VIOLET_MEM = "A_FIRST_VIOLET_MEM";
    public static string A_COMPLETE_VIOLET_REL = "A_COMPLETE_VIOLET_REL";
    public static string A_COMPLETE_ALL_VIOLET_LEVELS = "A_COMPLETE_ALL_VIOLET_LEVELS";

    /// <summary>
    /// The relationship keys here are set by SyncCompletedRelationship for the matching
    /// relationship constant, and A_COIN by SyncGetCoinAchievement.
    /// </summary>
    public static string A_COMPLETE_MIKEY_REL = "A_COMPLETE_MIKEY_REL";
    public static string A_COMPLETE_RAZ_REL = "A_COMPLETE_RAZ_REL";
    public static string A_COIN = "A_COIN";
    public static string A_COMPLETE_GREEN_REL = "A_COMPLETE_GREEN_REL";


    /// <summary>
    /// Tiered keys: SyncAceMedalAchievements unlocks at 1, 24 and 48 medals,
    /// SyncHighPerformerAchievements at 1 and 48.
    /// </summary>
    public static string A_FIRST_ACE_MEDAL_ID = "A_FIRST_ACE_MEDAL";
    public static string A_HALF_ACE_MEDAL_ID = "A_HALF_ACE_MEDAL";
    public static string A_ALL_ACE_MEDALS_ID = "A_ALL_ACE_MEDALS";
    public static string A_FIRST_HIGH_PERFORMER_ID = "A_FIRST_HIGH_PERFORMER";
    public static string A_ALL_HIGH_PERFORMERS_ID = "A_ALL_HIGH_PERFORMERS";

    /// <summary>
    /// Keys set by the Sync* checks below from PlayerBrain flags, the boss-kill table, the W_OF_*
    /// marker stats or the collectible counter.
    /// </summary>
    public static string A_TRIPWIRE_ID = "A_TRIPWIRE";
    public static string A_FISTS_ID = "A_FISTS";
    public static string A_AMMO_DEATH_ID = "A_AMMO_DEATH";
    public static string A_BOSS_CLOCKTOWER_ID = "A_BOSS_CLOCKTOWER";
    public static string A_BOSS_CLOCKTOWER_EARLY_ID = "A_BOSS_CLOCKTOWER_EARLY";
    public static string A_BOSS_TEMPLE_ID = "A_BOSS_TEMPLE";
    public static string A_BOSS_TEMPLE_EARLYID = "A_BOSS_TEMPLE_EARLY";
    public static string A_BOSS_HANDOFGOD_ID = "A_BOSS_HANDOFGOD";
    public static string A_BOOKOFLIFE_ID = "A_BOOKOFLIFE";
    public static string A_BOOKOFDEATH_ID = "A_BOOKOFDEATH";
    public static string A_FIRST_GIFT_ID = "A_FIRST_GIFT";
    public static string A_HALF_COLLECTIBLE_ID = "A_HALF_COLLECTIBLE";
    public static string A_ALL_COLLECTIBLES_ID = "A_ALL_COLLECTIBLES";
    public static string A_MIMIC_DEATH_ID = "A_MIMIC_DEATH";
    public static string A_MIMIC_DEATH_BOOKOFLIFE_ID = "A_MIMIC_DEATH_BOOKOFLIFE";
    public static string A_PARRY_ID = "A_PARRY";

    /// <summary>
    /// Level-rush keys in heaven/hell pairs; SyncLevelRushAchievements sets each from one entry of
    /// PlayerBrain.twoPlayers.
    /// </summary>
    public static string A_LEVEL_RUSH_WHITE_HEAVEN = "A_LEVEL_RUSH_WHITE_HEAVEN";
    public static string A_LEVEL_RUSH_WHITE_HELL = "A_LEVEL_RUSH_WHITE_HELL";

    public static string A_LEVEL_RUSH_RED_HEAVEN = "A_LEVEL_RUSH_RED_HEAVEN";
    public static string A_LEVEL_RUSH_RED_HELL = "A_LEVEL_RUSH_RED_HELL";

    public static string A_LEVEL_RUSH_VIOLET_HEAVEN = "A_LEVEL_RUSH_VIOLET_HEAVEN";
    public static string A_LEVEL_RUSH_VIOLET_HELL = "A_LEVEL_RUSH_VIOLET_HELL";


    public static string A_LEVEL_RUSH_YELLOW_HEAVEN = "A_LEVEL_RUSH_YELLOW_HEAVEN";
    public static string A_LEVEL_RUSH_YELLOW_HELL = "A_LEVEL_RUSH_YELLOW_HELL";

    public static string A_LEVEL_RUSH_MIKEY_HEAVEN = "A_LEVEL_RUSH_MIKEY_HEAVEN";
    public static string A_LEVEL_RUSH_MIKEY_HELL = "A_LEVEL_RUSH_MIKEY_HELL";

    public static string A_IDIOT_ISLAND_ID = "A_IDIOT_ISLAND";

    /// <summary>
    /// Stat IDs, not achievement keys: they name CharacterStat counters and are never added to
    /// achievementIDs.
    /// </summary>
    public static string S_VENDING_MACHINE_USES_ID = "S_VENDING_MACHINE_USES";

    public static string S_COLLECTIBLES_ID = "S_COLLECTIBLES";

    public static string S_MEMORIES_ID = "S_MEMORIES";

    public static string S_SIDEQUESTS_ID = "S_SIDEQUESTS";

    public static string S_ACE_MEDALS_ID = "S_ACE_MEDALS";

    public static string S_HIGH_PERFORMER_COUNT_ID = "S_HIGH_PERFORMER_COUNT";

    /// <summary>
    /// Filled once by Initialize in declaration order. SynAchievementsInternal declares a local
    /// list of the same name, so that method neither reads nor changes this one.
    /// </summary>
    public static List<string> achievementIDs = new List<string>();
    /// <summary>
    /// Key to unlocked flag. A missing key reads as locked in GetAchievementProgress, and
    /// SetAchievement treats missing and false alike as not yet unlocked.
    /// </summary>
    public static Dictionary<string, bool> achievementProgress = new Dictionary<string, bool>();

    /// <summary>
    /// Idempotent: the flag is set before the list is filled, and any later call returns at once.
    /// It only builds achievementIDs and leaves achievementProgress alone.
    /// </summary>
    public static void Initialize()
    {
        if (initialized)
        {
            return;
        }
        initialized = true;

        achievementIDs.Add(A_MISSION_1_ID);
        achievementIDs.Add(A_MISSION_2_ID);
        achievementIDs.Add(A_MISSION_3_ID);
        achievementIDs.Add(A_MISSION_4_ID);
        achievementIDs.Add(A_MISSION_5_ID);
        achievementIDs.Add(A_MISSION_6_ID);
        achievementIDs.Add(A_MISSION_7_ID);
        achievementIDs.Add(A_MISSION_8_ID);
        achievementIDs.Add(A_MISSION_9_ID);
        achievementIDs.Add(A_MISSION_10_ID);
        achievementIDs.Add(A_MISSION_11_ID);
        achievementIDs.Add(A_MISSION_12_ID);
        achievementIDs.Add(A_GAME_BEATEN_ID);
        achievementIDs.Add(A_GOOD_ENDING_ID);
        achievementIDs.Add(A_OFF_MAP_STOMP_ID);
        achievementIDs.Add(A_VENDING_MACHINE_ID);
        achievementIDs.Add(A_ALL_MEMORIES_ID);
        achievementIDs.Add(A_100_PERCENT_ID);
        achievementIDs.Add(A_FIRST_RED_MEM);
        achievementIDs.Add(A_COMPLETE_RED_REL);
        achievementIDs.Add(A_COMPLETE_ALL_RED_LEVELS);
        achievementIDs.Add(A_FIRST_YELLOW_MEM);
        achievementIDs.Add(A_COMPLETE_YELLOW_REL);
        achievementIDs.Add(A_COMPLETE_ALL_YELLOW_LEVELS);
        achievementIDs.Add(A_FIRST_VIOLET_MEM);
        achievementIDs.Add(A_COMPLETE_VIOLET_REL);
        achievementIDs.Add(A_COMPLETE_ALL_VIOLET_LEVELS);
        achievementIDs.Add(A_COMPLETE_MIKEY_REL);
        achievementIDs.Add(A_COMPLETE_RAZ_REL);
        achievementIDs.Add(A_COIN);
        achievementIDs.Add(A_COMPLETE_GREEN_REL);
        achievementIDs.Add(A_FIRST_ACE_MEDAL_ID);
        achievementIDs.Add(A_HALF_ACE_MEDAL_ID);
        achievementIDs.Add(A_ALL_ACE_MEDALS_ID);
        achievementIDs.Add(A_FIRST_HIGH_PERFORMER_ID);
        achievementIDs.Add(A_ALL_HIGH_PERFORMERS_ID);
        achievementIDs.Add(A_TRIPWIRE_ID);
        achievementIDs.Add(A_FISTS_ID);
        achievementIDs.Add(A_AMMO_DEATH_ID);
        achievementIDs.Add(A_BOSS_CLOCKTOWER_ID);
        achievementIDs.Add(A_BOSS_CLOCKTOWER_EARLY_ID);
        achievementIDs.Add(A_BOSS_TEMPLE_ID);
        achievementIDs.Add(A_BOSS_TEMPLE_EARLYID);
        achievementIDs.Add(A_BOSS_HANDOFGOD_ID);
        achievementIDs.Add(A_BOOKOFLIFE_ID);
        achievementIDs.Add(A_BOOKOFDEATH_ID);
        achievementIDs.Add(A_FIRST_GIFT_ID);
        achievementIDs.Add(A_HALF_COLLECTIBLE_ID);
        achievementIDs.Add(A_ALL_COLLECTIBLES_ID);
        achievementIDs.Add(A_MIMIC_DEATH_ID);
        achievementIDs.Add(A_MIMIC_DEATH_BOOKOFLIFE_ID);
        achievementIDs.Add(A_PARRY_ID);
        achievementIDs.Add(A_LEVEL_RUSH_WHITE_HEAVEN);
        achievementIDs.Add(A_LEVEL_RUSH_WHITE_HELL);
        achievementIDs.Add(A_LEVEL_RUSH_RED_HEAVEN);
        achievementIDs.Add(A_LEVEL_RUSH_RED_HELL);
        achievementIDs.Add(A_LEVEL_RUSH_VIOLET_HEAVEN);
        achievementIDs.Add(A_LEVEL_RUSH_VIOLET_HELL);
        achievementIDs.Add(A_LEVEL_RUSH_YELLOW_HEAVEN);
        achievementIDs.Add(A_LEVEL_RUSH_YELLOW_HELL);
        achievementIDs.Add(A_LEVEL_RUSH_MIKEY_HEAVEN);
        achievementIDs.Add(A_LEVEL_RUSH_MIKEY_HELL);
        achievementIDs.Add(A_IDIOT_ISLAND_ID);
    }

    /// <summary>
    /// Reads the key exactly as passed and returns false when it is absent. It does not apply the
    /// index conversion SetAchievement makes, so the caller must pass the key form the map holds,
    /// such as "3" after SynAchievementsInternal.
    /// </summary>
    public static bool GetAchievementProgress(string ID)
    {
        Initialize();

        if (achievementProgress.TryGetValue(ID, out bool value))
        {
            return value;
        }

        return false;
    }

    /// <summary>
    /// Writes or overwrites one key, false included, without the index conversion and without the
    /// changed/unchanged result that SetAchievement gives.
    /// </summary>
    public static void SetAchievementProgress(string ID, bool val)
    {
        Initialize();

        if (achievementProgress.ContainsKey(ID))
        {
            achievementProgress[ID] = val;
        }
        else
        {
            achievementProgress.Add(ID, val);
        }
    }

    /// <summary>
    /// Fetches the vending-machine counter, creating it at 0 when missing, and increments it; force
    /// skips the cheat gate. When storeStats is false, a freshly created stat is never passed to
    /// CharacterStats.AddStat.
    /// </summary>
    public static void IncrementVendingMachineUses(bool storeStats, bool force = false)
    {
        CharacterStat stat;
        if (CAN_USE_VENDING_MACHINE_ACHIEVEMENTS() || force)
        {
            stat = CharacterStats.GetStat(S_VENDING_MACHINE_USES_ID);
            if (stat == null)
            {
                stat = new CharacterStat(S_VENDING_MACHINE_USES_ID, 0);
            }

            stat.IncrementCollectible();
            if (storeStats)
            {
                CharacterStats.AddStat(stat);
            }
        }
    }

    /// <summary>
    /// Same fetch-or-create-and-increment pattern as IncrementVendingMachineUses, for the counter
    /// SyncCollectibleAchievements compares with 12 and 25.
    /// </summary>
    public static void IncrementCollectibles(bool storeStats, bool force = false)
    {
        CharacterStat stat;
        if (CAN_UNLOCK_ACHIEVEMENTS() || force)
        {
            stat = CharacterStats.GetStat(S_COLLECTIBLES_ID);
            if (stat == null)
            {
                stat = new CharacterStat(S_COLLECTIBLES_ID, 0);
            }

            stat.IncrementCollectible();
            Debug.Log("Collected " + stat.GetRawValue());
            if (storeStats)
            {
                CharacterStats.AddStat(stat);
            }
        }
    }

    /// <summary>
    /// Same pattern for the counter SyncMemoriesAchievements compares with 30.
    /// </summary>
    public static void IncrementMemories(bool storeStats, bool force = false)
    {
        CharacterStat stat;
        if (CAN_UNLOCK_ACHIEVEMENTS() || force)
        {
            stat = CharacterStats.GetStat(S_MEMORIES_ID);
            if (stat == null)
            {
                stat = new CharacterStat(S_MEMORIES_ID, 0);
            }

            stat.IncrementCollectible();
            Debug.Log("Collected Memory " + stat.GetRawValue());
            if (storeStats)
            {
                CharacterStats.AddStat(stat);
            }
        }
    }

    /// <summary>
    /// Same pattern for the ace-medal counter, which SyncAceMedalAchievements reads back and, when
    /// it counts ranks itself, compares against its own count, keeping the larger.
    /// </summary>
    public static void IncrementAceMedals(bool storeStats, bool force = false)
    {
        CharacterStat stat;
        if (CAN_UNLOCK_ACHIEVEMENTS() || force)
        {
            stat = CharacterStats.GetStat(S_ACE_MEDALS_ID);
            if (stat == null)
            {
                stat = new CharacterStat(S_ACE_MEDALS_ID, 0);
            }

            stat.IncrementCollectible();
            Debug.Log($"Ace Medals {stat.GetRawValue()}");
            if (storeStats)
            {
                CharacterStats.AddStat(stat);
            }
        }
    }

    /// <summary>
    /// Same pattern for the high-performer counter, which SyncHighPerformerAchievements compares
    /// with 1 and 48.
    /// </summary>
    public static void IncrementHighPerformerCount(bool storeStats, bool force = false)
    {
        CharacterStat stat;
        if (CAN_UNLOCK_ACHIEVEMENTS() || force)
        {
            stat = CharacterStats.GetStat(S_HIGH_PERFORMER_COUNT_ID);
            if (stat == null)
            {
                stat = new CharacterStat(S_HIGH_PERFORMER_COUNT_ID, 0);
            }

            stat.IncrementCollectible();
            Debug.Log($"High Performer count {stat.GetRawValue()}");
            if (storeStats)
            {
                CharacterStats.AddStat(stat);
            }
        }
    }

    /// <summary>
    /// Rebuilds progress from the platform export, then re-derives every achievement from current
    /// game state and, only if at least one key newly unlocked, passes the whole stat list to
    /// CharacterStats.AddStatArray.
    /// </summary>
    public static void SyncAchievements()
    {
        bool storeStats = false;
        // Must run first: it clears achievementProgress and refills it from the export, so the
        // checks below return true only for keys not already unlocked there.
        SynAchievementsInternal();
        // The single | keeps every check running even after one returns true; with || the first
        // newly set achievement would skip all later ones. Each check receives storeStats as
        // false, since the whole expression is evaluated before the assignment. Example: if only
        // the tripwire and coin checks newly set keys, the result is true and the stats are stored
        // once.
        storeStats = (
            SyncMissionCompleteAchievements(storeStats) |
            SyncTripwireAchievement(storeStats) |
            SyncBossKill(PlayerBrain.RELATIONSHIP_CHOICE_CLOCKTOWER, storeStats) |
            SyncBossKill(PlayerBrain.RELATIONSHIP_CHOICE_TEMPLE, storeStats) |
            SyncBossKill(PlayerBrain.RELATIONSHIP_CHOICE_GREEN, storeStats) |
            SyncWriteGreenInBookOfLife(storeStats) |
            SyncWriteGreenInBookOfDeath(storeStats) |
            SyncGetCoinAchievement(storeStats) |
            SyncOffMapStompAchievement(storeStats) |
            SyncBookOfLifeMimicAchievement(storeStats) |
            SyncMimicAchievement(storeStats) |
            SyncFirstGift(storeStats) |
            SyncParryAchievement(storeStats) |
            SyncVendingMachineAchievement(storeStats) |
            SyncFistsAchievement(storeStats) |
            SyncAmmoDeathAchievement(storeStats) |
            SyncEarlyGreenAchievement(true, storeStats) |
            SyncEarlyGreenAchievement(false, storeStats) |
            SyncCollectibleAchievements(storeStats) |
            SyncMemoriesAchievements(storeStats) |
            SyncCharacterQuests(storeStats, GameOverseer.Instance.GetActor(PlayerBrain.RELATIONSHIP_CHOICE_RED)) |
            SyncCharacterFirstMemory(storeStats, GameOverseer.Instance.GetActor(PlayerBrain.RELATIONSHIP_CHOICE_RED)) |
            SyncCompletedRelationship(storeStats, GameOverseer.Instance.GetActor(PlayerBrain.RELATIONSHIP_CHOICE_RED)) |
            SyncCharacterQuests(storeStats, GameOverseer.Instance.GetActor(PlayerBrain.RELATIONSHIP_CHOICE_YELLOW)) |
            SyncCharacterFirstMemory(storeStats, GameOverseer.Instance.GetActor(PlayerBrain.RELATIONSHIP_CHOICE_YELLOW)) |
            SyncCompletedRelationship(storeStats, GameOverseer.Instance.GetActor(PlayerBrain.RELATIONSHIP_CHOICE_YELLOW)) |
            SyncCharacterQuests(storeStats, GameOverseer.Instance.GetActor(PlayerBrain.RELATIONSHIP_CHOICE_VIOLET)) |
            SyncCharacterFirstMemory(storeStats, GameOverseer.Instance.GetActor(PlayerBrain.RELATIONSHIP_CHOICE_VIOLET)) |
            SyncCompletedRelationship(storeStats, GameOverseer.Instance.GetActor(PlayerBrain.RELATIONSHIP_CHOICE_VIOLET)) |
            SyncCharacterQuests(storeStats, GameOverseer.Instance.GetActor(PlayerBrain.RELATIONSHIP_MIKEY_DANIEL)) |
            SyncCompletedRelationship(storeStats, GameOverseer.Instance.GetActor(PlayerBrain.RELATIONSHIP_MIKEY_DANIEL)) |
            SyncCharacterQuests(storeStats, GameOverseer.Instance.GetActor(PlayerBrain.RELATIONSHIP_RAZ_TEENAGER)) |
            SyncCompletedRelationship(storeStats, GameOverseer.Instance.GetActor(PlayerBrain.RELATIONSHIP_RAZ_TEENAGER)) |
            SyncCompletedRelationship(storeStats, GameOverseer.Instance.GetActor(PlayerBrain.RELATIONSHIP_CHOICE_GREEN)) |
            SyncIdiotIsland(storeStats) |
            SyncSidequestAchievement(storeStats) |
            SyncAceMedalAchievements(storeStats) |
            SyncHighPerformerAchievements(storeStats) |
            SyncLevelRushAchievements(storeStats) |
            SyncBonusEndingAchievement(storeStats) |
            Sync100PercentAchievement(storeStats)
        );

        // Stores once per sync, not once per unlock.
        if (storeStats)
        {
            CharacterStats.AddStatArray(
                CharacterStats.characterStats.ToArray()
            );
        }
    }

    /// <summary>
    /// Replaces achievementProgress with the platform's view. Index i of the exported array becomes
    /// key "i", the same form SetAchievement produces from GetAchievementIndex.
    /// </summary>
    public static void SynAchievementsInternal()
    {
        TheAPI achievementsAPI = GameOverseer.achievements;
        List<string> achievementIDs = new List<string>();

        // Clearing first drops any locally set key that the export does not report, so the map
        // ends up holding exactly the export's true entries.
        achievementProgress.Clear();

        bool[] targetAchievements = achievementsAPI.ExportAchievementProgress();
        bool isModifed = false;
        // Builds the keys "0" up to Length-1, parallel to the exported flags.
        for (int i = 0; i < targetAchievements.Length; i++)
        {
            Debug.Log($"HMMM #{i} ->{targetAchievements[i]}");
            achievementIDs.Add($"{i}");
        }

        // Because the map was just cleared, GetAchievementProgress is false for every key, so each
        // true entry is written and any one of them marks a change. Example: an export of [false,
        // true, true] leaves keys "1" and "2" set and calls StoreStats.
        for (int i = 0; i < achievementIDs.Count; i++)
        {
            if (targetAchievements[i] && !GetAchievementProgress(achievementIDs[i]))
            {
                SetAchievementProgress(achievementIDs[i], targetAchievements[i]);
                isModifed = true;
            }
        }

        if (isModifed)
        {
            CharacterStats.StoreStats();
            Debug.Log("STORED STATS!");
        }
    }

    /// <summary>
    /// Each completed mission counts only while GameOverseer.CurrentWorld matches its world name at
    /// the moment of the sync, so the same save unlocks different missions in different worlds.
    /// SetAchievement comes last in each condition, so it runs only when mission and world both
    /// match.
    /// </summary>
    public static bool SyncMissionCompleteAchievements(bool storeStats)
    {
        bool isModified = false;
        Debug.Log($"World {GameOverseer.CurrentWorld}");
        foreach (string completedMission in PlayerBrain.completedMissions)
        {
            if (
                completedMission == PlayerBrain.BEGINNING_CLOCKWORK_SQUARE1 &&
                GameOverseer.CurrentWorld == "BeginningCS" &&
                SetAchievement(A_MISSION_1_ID)
                )
            {
                Debug.Log("Got First Misssion Thru Begin");
                isModified = true;
            }
            if (completedMission == PlayerBrain.BEGINNING_CLOCKWORK_SQUARE2 &&
                GameOverseer.CurrentWorld == "BeginningCS" &&
                SetAchievement(A_MISSION_2_ID))
            {
                isModified = true;
            }
            if (completedMission == PlayerBrain.CLOCKWORK_SQUARE1 &&
                GameOverseer.CurrentWorld == "pokerworld" &&
                SetAchievement(A_MISSION_3_ID))
            {
                isModified = true;
            }
            if (completedMission == PlayerBrain.CLOCKWORK_SQUARE2 &&
                GameOverseer.CurrentWorld == "pokerworld" &&
                SetAchievement(A_MISSION_4_ID))
            {
                isModified = true;
            }
            if (completedMission == PlayerBrain.CLOCKWORK_SQUARE3 &&
                GameOverseer.CurrentWorld == "pokerworld" &&
                SetAchievement(A_MISSION_5_ID))
            {
                isModified = true;
            }
            if (completedMission == PlayerBrain.INDUSTRIAL_PARK1 &&
                GameOverseer.CurrentWorld == "industrial" &&
                SetAchievement(A_MISSION_6_ID))
            {
                isModified = true;
            }
            if (completedMission == PlayerBrain.INDUSTRIAL_PARK2 &&
                GameOverseer.CurrentWorld == "industrial" &&
                SetAchievement(A_MISSION_7_ID))
            {
                isModified = true;
            }
            if (completedMission == PlayerBrain.RUINS_PARK2 &&
                GameOverseer.CurrentWorld == "ItMatters" &&
                SetAchievement(A_MISSION_8_ID))
            {
                isModified = true;
            }
            if (completedMission == PlayerBrain.RUINS_PARK1 &&
                GameOverseer.CurrentWorld == "ItMatters" &&
                SetAchievement(A_MISSION_9_ID))
            {
                isModified = true;
            }

            // Either heart mission unlocks mission 10, but only in "beachheart".
            if ((completedMission == PlayerBrain.NEW_BIG_HEART1 || completedMission == PlayerBrain.NEW_BIG_HEART2) &&
               GameOverseer.CurrentWorld == "beachheart" &&
               SetAchievement(A_MISSION_10_ID)
            )
            {
                isModified = true;
            }

            // Any completed mission outside the eleven listed ones unlocks mission 11, but only in
            // "BookHeart".
            if (
                completedMission != PlayerBrain.NEW_BIG_HEART1 && completedMission != PlayerBrain.NEW_BIG_HEART2 &&
                completedMission != PlayerBrain.BEGINNING_CLOCKWORK_SQUARE1 && completedMission != PlayerBrain.BEGINNING_CLOCKWORK_SQUARE2 &&
                completedMission != PlayerBrain.CLOCKWORK_SQUARE1 && completedMission != PlayerBrain.CLOCKWORK_SQUARE2 && completedMission != PlayerBrain.CLOCKWORK_SQUARE3 &&
                completedMission != PlayerBrain.INDUSTRIAL_PARK1 && completedMission != PlayerBrain.INDUSTRIAL_PARK2 &&
                completedMission != PlayerBrain.RUINS_PARK2 && completedMission != PlayerBrain.RUINS_PARK1 &&
                GameOverseer.CurrentWorld == "BookHeart" &&
                SetAchievement(A_MISSION_11_ID)
            )
            {
                isModified = true;
            }

            // Tried on every pass with no condition: the first completed mission sets it and later
            // passes return false, while an empty list never reaches it.
            if (SetAchievement(A_MISSION_12_ID))
            {
                isModified = true;
            }
        }
        return isModified;
    }

    /// <summary>
    /// The &amp;&amp; short-circuit means SetAchievement runs only when the flag is set, and the
    /// result is true only when the key was newly unlocked. The one-line checks that follow use the
    /// same shape.
    /// </summary>
    public static bool SyncTripwireAchievement(bool storeStats)
    {
        return PlayerBrain.achieveTripwire && SetAchievement(A_TRIPWIRE_ID);
    }

    /// <summary>
    /// A state of -1 means not killed. The switch maps the temple and green indices to their keys;
    /// any other index, the clocktower one included, falls to A_BOSS_CLOCKTOWER_ID.
    /// </summary>
    public static bool SyncBossKill(int index, bool storeStats)
    {
        return PlayerBrain.bossKillState[index] != -1 && SetAchievement(index switch
        {
            PlayerBrain.RELATIONSHIP_CHOICE_TEMPLE => A_BOSS_TEMPLE_ID,
            PlayerBrain.RELATIONSHIP_CHOICE_GREEN => A_BOSS_HANDOFGOD_ID,
            _ => A_BOSS_CLOCKTOWER_ID,
        });
    }

    /// <summary>
    /// Builds the W_OF_LIFE_UNLOCK marker stat and, outside cheat mode, unlocks the book-of-life
    /// key and adds the marker. Only the marker's presence is read later, by
    /// SyncWriteGreenInBookOfLife and SyncEarlyGreenAchievement, so its value 0 carries no meaning.
    /// When cheats are on, the stat is built and dropped.
    /// </summary>
    public static void WriteGreenBookOfLife()
    {
        CharacterStat stat = new CharacterStat("W_OF_LIFE_UNLOCK", 0);
        if (CAN_UNLOCK_ACHIEVEMENTS())
        {
            SetAchievement(A_BOOKOFLIFE_ID);
            CharacterStats.AddStat(stat);
        }
    }

    /// <summary>
    /// Same as WriteGreenBookOfLife with the W_OF_DEATH_UNLOCK marker, which
    /// SyncWriteGreenInBookOfDeath reads.
    /// </summary>
    public static void WriteGreenBookOfDeath()
    {
        CharacterStat stat = new CharacterStat("W_OF_DEATH_UNLOCK", 0);

        if (CAN_UNLOCK_ACHIEVEMENTS())
        {
            SetAchievement(A_BOOKOFDEATH_ID);
            CharacterStats.AddStat(stat);
        }
    }

    /// <summary>
    /// Restores the book-of-life unlock from the marker stat after SynAchievementsInternal has
    /// replaced the map.
    /// </summary>
    public static bool SyncWriteGreenInBookOfLife(bool storeStats)
    {
        return CharacterStats.HasStat("W_OF_LIFE_UNLOCK") && SetAchievement(A_BOOKOFLIFE_ID);
    }

    public static bool SyncWriteGreenInBookOfDeath(bool storeStats)
    {
        return CharacterStats.HasStat("W_OF_DEATH_UNLOCK") && SetAchievement(A_BOOKOFDEATH_ID);
    }

    public static bool SyncGetCoinAchievement(bool storeStats)
    {
        return PlayerBrain.gotCoin && SetAchievement(A_COIN);
    }

    public static bool SyncOffMapStompAchievement(bool storeStats)
    {
        return PlayerBrain.offMapBomb && SetAchievement(A_OFF_MAP_STOMP_ID);
    }

    public static bool SyncBookOfLifeMimicAchievement(bool storeStats)
    {
        return PlayerBrain.killedMimicBookOfLife && SetAchievement(A_MIMIC_DEATH_BOOKOFLIFE_ID);
    }

    public static bool SyncMimicAchievement(bool storeStats)
    {
        return PlayerBrain.killedMimicAchievement && SetAchievement(A_MIMIC_DEATH_ID);
    }

    /// <summary>
    /// Either gift flag is enough.
    /// </summary>
    public static bool SyncFirstGift(bool storeStats)
    {
        return (PlayerBrain.gotStickyGift || PlayerBrain.gotParty) && SetAchievement(A_FIRST_GIFT_ID);
    }

    public static bool SyncParryAchievement(bool storeStats)
    {
        return PlayerBrain.parryAchievement && SetAchievement(A_PARRY_ID);
    }

    /// <summary>
    /// Reads PlayerBrain's purchase counter, not the S_VENDING_MACHINE_USES stat. Example: with a
    /// purchase made, a count of 4 returns false and 5 tries the unlock.
    /// </summary>
    public static bool SyncVendingMachineAchievement(bool storeStats)
    {
        return (PlayerBrain.hasBoughtFromVm != false && PlayerBrain.vmBuyCount >= 5) && SetAchievement(A_VENDING_MACHINE_ID);
    }

    public static bool SyncFistsAchievement(bool storeStats)
    {
        return SyncAmmoDeathAchievement(storeStats) && !PlayerBrain.hasBulletDeath && SetAchievement(A_FISTS_ID);
    }

    public static bool SyncAmmoDeathAchievement(bool storeStats)
    {
        return PlayerBrain.hasBulletDeath && SetAchievement(A_AMMO_DEATH_ID);
    }

    /// <summary>
    /// clockTower picks the boss slot and the weapon card checked: LaserBullet for the clocktower,
    /// MovementCard for the temple. A null bossKillState leaves both flags false, so the result is
    /// false. Besides the boss and the card, it needs Progression.Instance.mission2 and the
    /// W_OF_LIFE_UNLOCK marker.
    /// </summary>
    public static bool SyncEarlyGreenAchievement(bool clockTower, bool storeStats)
    {
        bool defeatedBoss = false;
        bool allWeapons = false;
        if (PlayerBrain.bossKillState != null)
        {
            if (clockTower)
            {
                defeatedBoss = PlayerBrain.bossKillState[PlayerBrain.RELATIONSHIP_CHOICE_CLOCKTOWER] != -1;
                allWeapons = PlayerBrain.Instance.WeaponUnlocked((int)CardWeaponManager.CardType.LaserBullet);
            }
            else
            {
                defeatedBoss = PlayerBrain.bossKillState[PlayerBrain.RELATIONSHIP_CHOICE_TEMPLE] != -1;
                allWeapons = PlayerBrain.Instance.WeaponUnlocked((int)CardWeaponManager.CardType.MovementCard);
            }
        }

        return (defeatedBoss) &&
            Progression.Instance.mission2 &&
            CharacterStats.HasStat("W_OF_LIFE_UNLOCK") &&
            allWeapons &&
            SetAchievement(clockTower ? A_BOSS_CLOCKTOWER_EARLY_ID : A_BOSS_TEMPLE_EARLYID);
    }

    /// <summary>
    /// Returns false at once when the counter stat does not exist. The two ifs are independent, so
    /// one call can unlock both tiers. Example: 20 unlocks only the half tier; 25 outside
    /// "GreenRoom" also unlocks only the half tier; 25 in "GreenRoom" unlocks both.
    /// </summary>
    public static bool SyncCollectibleAchievements(bool storeStats)
    {
        bool isModified = false;
        CharacterStat stat = CharacterStats.GetStat(S_COLLECTIBLES_ID);

        if (stat == null)
        {
            return false;
        }

        int statValue = stat.GetIntegerValue();
        if (statValue >= 12 && SetAchievement(A_HALF_COLLECTIBLE_ID))
        {
            isModified = true;
        }

        if (statValue >= 25 &&
            GameOverseer.CurrentWorld == "GreenRoom" &&
            SetAchievement(A_ALL_COLLECTIBLES_ID)
        )
        {
            isModified = true;
        }
        return isModified;
    }

    /// <summary>
    /// Needs the memories counter stat to exist and to reach 30.
    /// </summary>
    public static bool SyncMemoriesAchievements(bool storeStats)
    {
        bool isModified = false;
        CharacterStat stat = CharacterStats.GetStat(S_MEMORIES_ID);

        if (stat == null)
        {
            return false;
        }

        int statValue = stat.GetIntegerValue();
        if (statValue >= 30 && SetAchievement(A_ALL_MEMORIES_ID))
        {
            isModified = true;
        }
        return isModified;
    }

    /// <summary>
    /// Selection type 0, 1 or 2 makes exactly one of the three keys non-null; any other type
    /// returns false. With exactly six quests completed, the inner | tries both the relationship
    /// key and the all-levels key for that colour, and the result is true if either was newly set.
    /// Example: type 1 with six quests unlocks A_COMPLETE_YELLOW_REL and
    /// A_COMPLETE_ALL_YELLOW_LEVELS.
    /// </summary>
    public static bool SyncCharacterQuests(bool storeStats, ActorData actor)
    {
        string redSide = actor.GetSelectionType() == 0 ? A_COMPLETE_ALL_RED_LEVELS : null;
        string yellowSide = actor.GetSelectionType() == 1 ? A_COMPLETE_ALL_YELLOW_LEVELS : null;
        string violetSide = actor.GetSelectionType() == 2 ? A_COMPLETE_ALL_VIOLET_LEVELS : null;
        return (redSide != null || yellowSide != null || violetSide != null) && (
            actor.GetNumCompletedQuests() == 6 &&
            ((redSide != null && (SetAchievement(A_COMPLETE_RED_REL) | SetAchievement(redSide))) ||
             (yellowSide != null && (SetAchievement(A_COMPLETE_YELLOW_REL) | SetAchievement(yellowSide))) ||
             (violetSide != null && (SetAchievement(A_COMPLETE_VIOLET_REL) | SetAchievement(violetSide))))
        );
    }

    /// <summary>
    /// Same colour choice as SyncCharacterQuests, but it unlocks the first-memory key once
    /// GetCompletedQuestCount is above 0.
    /// </summary>
    public static bool SyncCharacterFirstMemory(bool storeStats, ActorData actor)
    {
        string redSide = actor.GetSelectionType() == 0 ? A_FIRST_RED_MEM : null;
        string yellowSide = actor.GetSelectionType() == 1 ? A_FIRST_YELLOW_MEM : null;
        string violetSide = actor.GetSelectionType() == 2 ? A_FIRST_VIOLET_MEM : null;
        return
            (redSide != null || yellowSide != null || violetSide != null) &&
            actor.GetCompletedQuestCount() > 0 &&
            (
                (redSide != null && SetAchievement(redSide)) ||
                (yellowSide != null && SetAchievement(yellowSide)) ||
                (violetSide != null && SetAchievement(violetSide))
            );
    }

    /// <summary>
    /// Only the three relationship constants named in the switch map to a key; every other
    /// selection type gives null and returns false. Needs six completed quests, like
    /// SyncCharacterQuests.
    /// </summary>
    public static bool SyncCompletedRelationship(bool storeStats, ActorData actor)
    {
        string relationshipID = actor.GetSelectionType() switch
            {
                PlayerBrain.RELATIONSHIP_MIKEY_DANIEL => A_COMPLETE_MIKEY_REL,
                PlayerBrain.RELATIONSHIP_RAZ_TEENAGER => A_COMPLETE_RAZ_REL,
                PlayerBrain.RELATIONSHIP_CHOICE_GREEN => A_COMPLETE_GREEN_REL,
                _ => null
            };
        return relationshipID != null && actor.GetNumCompletedQuests() == 6 && SetAchievement(relationshipID);
    }

    public static bool SyncIdiotIsland(bool storeStats)
    {
        return PlayerBrain.idiotIslandVisited && SetAchievement(A_IDIOT_ISLAND_ID);
    }

    public static bool SyncBonusEndingAchievement(bool storeStats)
    {
        return GameOverseer.HasBonusEndingActivated() && SetAchievement(A_GOOD_ENDING_ID);
    }

    /// <summary>
    /// Counts the actors at indices 0 to 5 whose GetNumCompletedQuests is exactly 6; all six must
    /// qualify. Example: five complete actors give a count of 5 and no unlock.
    /// </summary>
    public static bool Sync100PercentAchievement(bool storeStats)
    {
        int completedRelationshipsCount = 0;

        for (int i = 0; i < 6; i++)
        {
            if (GameOverseer.Instance
                .GetActor(i).GetNumCompletedQuests() == 6)
            {
                completedRelationshipsCount++;
                continue;
            }
        }

        return completedRelationshipsCount == 6 && SetAchievement(A_100_PERCENT_ID);
    }

    /// <summary>
    /// With a GameOverseer instance, each of the six actors' quest data, converted to an int, must
    /// equal 511; otherwise PlayerBrain.actorData is used and each actor needs 3 sidequests. If
    /// both sources are null, no actor is checked and the flag stays true. On success it sets
    /// A_ALL_MEMORIES_ID.
    /// </summary>
    public static bool SyncSidequestAchievement(bool storeStats)
    {
        bool allSidequests = true;
        if (GameOverseer.Instance != null)
        {
            for (int i = 0; i < 6; i++)
            {
                if (Convert.ToInt32(GameOverseer.Instance.GetActor(i).GetActorQuestData()) == 511)
                {
                    continue;
                }

                allSidequests = false;
            }
        }
        else
         if (PlayerBrain.actorData != null)
        {
            for (int i = 0; i < 6; i++)
            {
                if (PlayerBrain.actorData[i].GetNumSidequestsCompleted() == 3)
                {
                    continue;
                }

                allSidequests = false;
            }
        }

        return allSidequests && SetAchievement(A_ALL_MEMORIES_ID);
    }

    /// <summary>
    /// With a GameOverseer instance, the count is the S_ACE_MEDALS stat read through
    /// TheAPI.achievements, or 0 when missing. Otherwise it counts levels of rank 7 over the six
    /// actors and raises the count to the stored CharacterStats value if that is larger. The -1
    /// start survives only when no actor has levels, which fails the &gt;= 1 test. Example: 30
    /// medals tries the first and half tiers, and the | makes both run.
    /// </summary>
    public static bool SyncAceMedalAchievements(bool storeStats)
    {
        int aceMedalCount = -1;
        if (GameOverseer.Instance != null)
        {
            CharacterStat stat = TheAPI.achievements.GetStat(S_ACE_MEDALS_ID);
            aceMedalCount = stat != null ? stat.GetIntegerValue() : 0;
        }
        else
        {
            for (int i = 0; i < 6; i++)
            {

                for (int j = 0; j < PlayerBrain.actorData[i].actorLevels.Length; j++)
                {
                    if (aceMedalCount == -1)
                    {
                        aceMedalCount = 0;
                    }

                    if (PlayerBrain.actorData[i].GetLevelRank(j) == 7)
                    {
                        aceMedalCount++;
                    }
                }
            }

            CharacterStat stat = CharacterStats.GetStat(S_ACE_MEDALS_ID);
            if (stat != null)
            {
                int statValue = stat.GetIntegerValue();
                if (aceMedalCount < statValue)
                {
                    aceMedalCount = statValue;
                }
            }
        }

        return aceMedalCount >= 1 && (
            ((aceMedalCount >= 1 && SetAchievement(A_FIRST_ACE_MEDAL_ID)) |
            (aceMedalCount >= 24 && SetAchievement(A_HALF_ACE_MEDAL_ID)) |
            (aceMedalCount >= 48 && SetAchievement(A_ALL_ACE_MEDALS_ID)))
        );
    }

    /// <summary>
    /// Same sources as SyncAceMedalAchievements. A rank-7 level counts when its draw count is at
    /// most its best weapon count plus one. Example: a best count of 3 accepts 4 draws but not 5.
    /// The | tries the 1 and 48 tiers together.
    /// </summary>
    public static bool SyncHighPerformerAchievements(bool storeStats)
    {
        int highPerformerCount = -1;
        if (GameOverseer.Instance != null)
        {
            CharacterStat stat = TheAPI.achievements.GetStat(S_HIGH_PERFORMER_COUNT_ID);
            highPerformerCount = stat != null ? stat.GetIntegerValue() : 0;
        }
        else
        {
            for (int i = 0; i < 6; i++)
            {

                for (int j = 0; j < PlayerBrain.actorData[i].actorLevels.Length; j++)
                {
                    if (highPerformerCount == -1)
                    {
                        highPerformerCount = 0;
                    }

                    if (PlayerBrain.actorData[i].GetLevelRank(j) != 7)
                    {
                        continue;
                    }


                    if (PlayerBrain.actorData[i].drawCountForLevel[j] <= PlayerBrain.actorData[i].GetWeaponBestCount(j) + 1)
                    {
                        highPerformerCount++;
                    }
                }
            }

            CharacterStat stat = CharacterStats.GetStat(S_HIGH_PERFORMER_COUNT_ID);
            if (stat != null)
            {
                int statValue = stat.GetIntegerValue();
                if (highPerformerCount < statValue)
                {
                    highPerformerCount = statValue;
                }
            }

        }
        return highPerformerCount >= 1 && (
            ((highPerformerCount >= 1 && SetAchievement(A_FIRST_HIGH_PERFORMER_ID)) |
            (highPerformerCount >= 48 && SetAchievement(A_ALL_HIGH_PERFORMERS_ID)))
        );
    }

    /// <summary>
    /// The | evaluates all ten pairs, so every flagged mode is unlocked in one call, and the result
    /// is true if any was new.
    /// </summary>
    public static bool SyncLevelRushAchievements(bool storeStats)
    {

        bool changes = (
            (PlayerBrain.twoPlayers[PlayerBrain.RELATIONSHIP_RED_GREEN] && SetAchievement(A_LEVEL_RUSH_WHITE_HEAVEN)) |
            (PlayerBrain.twoPlayers[PlayerBrain.RELATIONSHIP_GREEN_RED] && SetAchievement(A_LEVEL_RUSH_WHITE_HELL)) |
            (PlayerBrain.twoPlayers[PlayerBrain.RELATIONSHIP_RED_EMPTY] && SetAchievement(A_LEVEL_RUSH_RED_HEAVEN)) |
            (PlayerBrain.twoPlayers[PlayerBrain.RELATIONSHIP_EMPTY_RED] && SetAchievement(A_LEVEL_RUSH_RED_HELL)) |
            (PlayerBrain.twoPlayers[PlayerBrain.RELATIONSHIP_VIOLET_EMPTY] && SetAchievement(A_LEVEL_RUSH_VIOLET_HEAVEN)) |
            (PlayerBrain.twoPlayers[PlayerBrain.RELATIONSHIP_EMPTY_VIOLET] && SetAchievement(A_LEVEL_RUSH_VIOLET_HELL)) |
            (PlayerBrain.twoPlayers[PlayerBrain.RELATIONSHIP_YELLOW_EMPTY] && SetAchievement(A_LEVEL_RUSH_YELLOW_HEAVEN)) |
            (PlayerBrain.twoPlayers[PlayerBrain.RELATIONSHIP_EMPTY_YELLOW] && SetAchievement(A_LEVEL_RUSH_YELLOW_HELL)) |
            (PlayerBrain.twoPlayers[PlayerBrain.RELATIONSHIP_MIKEY_EMPTY] && SetAchievement(A_LEVEL_RUSH_MIKEY_HEAVEN)) |
            (PlayerBrain.twoPlayers[PlayerBrain.RELATIONSHIP_EMPTY_MIKEY] && SetAchievement(A_LEVEL_RUSH_MIKEY_HELL))
        );
        return changes;
    }

    /// <summary>
    /// Central unlock used by every check. While GameOverseer.Instance exists, the ID is swapped
    /// for its platform index as a decimal string, so if GetAchievementIndex returned 7 the key
    /// would be "7". Returns true only when the key goes from absent or false to true; an already
    /// unlocked key returns false, which is how the Sync* checks report whether anything changed.
    /// </summary>
    public static bool SetAchievement(string achievementID)
    {
        Initialize();

        if (GameOverseer.Instance != null)
        {
            achievementID = $"{GameOverseer.achievements.GetAchievementIndex(achievementID)}";
        }

        if (achievementProgress.ContainsKey(achievementID) && !achievementProgress[achievementID])
        {
            achievementProgress[achievementID] = true;
            return true;
        }
        else if (!achievementProgress.ContainsKey(achievementID))
        {
            achievementProgress.Add(achievementID, true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlocking is allowed only while CheatDetection reports cheats off; the Increment* methods
    /// and the book writers check this.
    /// </summary>
    public static bool CAN_UNLOCK_ACHIEVEMENTS()
    {
        return !CheatDetection.CheatsEnabled();
    }

    /// <summary>
    /// Returns the same answer as CAN_UNLOCK_ACHIEVEMENTS.
    /// </summary>
    public static bool CAN_USE_VENDING_MACHINE_ACHIEVEMENTS()
    {
        return CAN_UNLOCK_ACHIEVEMENTS();
    }

    /// <summary>
    /// Creates and adds a missing stat with the given value; an existing stat only ever rises.
    /// Example: with 10 stored, SetStat 8 leaves 10 and SetStat 12 sets 12.
    /// </summary>
    public static void SetStat(string statID, int statValue)
    {
        CharacterStat stat = CharacterStats.GetStat(statID);
        if (CharacterStats.GetStat(statID) == null)
        {
            stat = new CharacterStat(statID, statValue);
            stat.Set(statValue);
            CharacterStats.AddStat(stat);
            return;
        }
        if (statValue > stat.GetIntegerValue())
        {
            stat.Set(statValue);
        }
    }
}
