/*
 * Runs a timed sequence of levels as static state. SetLevelRush builds a LevelRushStats into
 * m_currentLevelRush; while that is non-null the run is live, and the getters read it or fall back
 * to defaults. GetCurrentLevelRushLevelData finds each step's level by mapping the current play
 * index through the run's randomizedIndex into a MonkiCampaign level array.
 * AdvanceCurrentLevelRushMission moves the index and refills health and miracles.
 * OnLevelRushComplete moves the run into m_completedLevelRushStats, records unlocks and best times
 * in that type's saved LevelRushData, and ends the run.
 */
using UnityEngine;
using System;
using System.Runtime.CompilerServices;


public partial class LevelRush
{
    /// <summary>
    /// Null means no run is active; IsLevelRush and the getters below test it before reading.
    /// </summary>
    public static LevelRushStats m_currentLevelRush;
    /// <summary>
    /// Set by OnLevelRushComplete and read through GetCompletedLevelRushStats. Cleared when a new
    /// run starts or the rush is quit.
    /// </summary>
    public static LevelRushStats m_completedLevelRushStats;

    /// <summary>
    /// None is 0, WhiteRush through MikeyRush are 1 to 5, and Count is 6. Every name after Count is
    /// an alias for one of those values, so the switches below list only the primary names.
    /// UnlockLevelRush passes these numbers on through its int cast.
    /// </summary>
    public enum LevelRushType
    {
        None,
        WhiteRush,
        RedRush,
        VioletRush,
        YellowRush,
        MikeyRush,
        Count,
        NONE = None,
        All = WhiteRush,
        AllRed = RedRush,
        AllViolet = VioletRush,
        AllYellow = YellowRush,
        OffTheRails = MikeyRush,
        // leaderboard boards, in the order of LeaderboardIntegrationSteam.levelRushLeaderboardNames
        Lkg15_Levels = WhiteRush,
        Lkg30_Levels = RedRush,
        Lkg45_Levels = VioletRush,
        Lkg60_Levels = YellowRush,
        Lkg75_Levels = MikeyRush
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static LevelRushType GetCurrentLevelRushType()
    {
        if (m_currentLevelRush != null)
        {
            return m_currentLevelRush.levelRushType;
        }

        return LevelRushType.None;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static long GetCurrentLevelRushTimerMicroseconds()
    {
        if (m_currentLevelRush != null)
        {
            return m_currentLevelRush.currentTimerMicroseconds;
        }

        return 0L;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsLevelRush()
    {
        return m_currentLevelRush != null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsHellRush()
    {
        // True for any active run that is not a heaven rush.
        return m_currentLevelRush != null && !m_currentLevelRush.heavenRush;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int GetCurrentLevelRushLevelIndex()
    {
        if (m_currentLevelRush != null)
        {
            return m_currentLevelRush.currentLevelIndex;
        }

        return 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int GetHellRushHealth()
    {
        if (m_currentLevelRush != null)
        {
            return m_currentLevelRush.healthLeft;
        }

        // Reports 1 when no run is active.
        return 1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetHellRushHealth(int healthLeft)
    {
        if (m_currentLevelRush != null)
        {
            m_currentLevelRush.healthLeft = healthLeft;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool GetShuffleMode()
    {
        if (m_currentLevelRush != null)
        {
            return m_currentLevelRush.shuffleLevelOrderMode;
        }

        return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static LevelRushStats GetCompletedLevelRushStats()
    {
        return m_completedLevelRushStats;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetLevelRush(LevelRushType levelRushType, bool heavenRush, bool shuffleLevelOrder)
    {
        
        // Clearing first also drops the completed stats of the previous run.
        ClearLevelRushStats();

        int numLevels = GetNumLevelsInRush(levelRushType);

        int startIndex = GetIndexFromRushType(levelRushType);
        int miraclesLeft = MonkiCampaign.instance.numMiraclesPerMission;
        // Example: with numMiraclesPerMission 3, a heaven rush starts with 10 health and 2
        // miracles, and any other run starts with 1 health and 3 miracles.
        int healthLeft = 1;
        if(heavenRush)
        {
            healthLeft = 10;
            miraclesLeft--;
        }

        m_currentLevelRush = new LevelRushStats();
        m_currentLevelRush.levelRushType = levelRushType;
        m_currentLevelRush.currentTimerMicroseconds = 0;
        // The run starts at the index MonkiCampaign returns for this type, not always at 0. The
        // index counts play positions, not array slots.
        m_currentLevelRush.currentLevelIndex = startIndex;
        m_currentLevelRush.heavenRush = heavenRush;
        m_currentLevelRush.miraclesLeft = miraclesLeft;
        m_currentLevelRush.healthLeft = healthLeft;
        m_currentLevelRush.shuffleLevelOrderMode = shuffleLevelOrder;
        // Must come after shuffleLevelOrderMode is set, because it passes that field. The
        // permutation's length is the level count for this type.
        m_currentLevelRush.RandomizeIndex(numLevels, m_currentLevelRush.shuffleLevelOrderMode);

        DebugService.Log(DebugLogChannel.LevelRush, "LevelRush.SetLevelRush - started " + (m_currentLevelRush.shuffleLevelOrderMode ? "shuffled" : "non-shuffled") + " " + levelRushType +
            " " + (m_currentLevelRush.heavenRush ? "heaven rush" : "hell rush"));
        return;
    }

   
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void OnQuitLevelRush()
    {
        // Same effect as ClearLevelRushStats.
        m_completedLevelRushStats = null;
        m_currentLevelRush = null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ClearLevelRushStats()
    {
        m_completedLevelRushStats = null;
        m_currentLevelRush = null;
    }

    // Called when player leaves last level of level rush
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void OnLevelRushComplete()
    {
        // save time
        m_completedLevelRushStats = m_currentLevelRush;
        // Dividing microseconds by 1000.0 gives milliseconds for TimeSpan; for example, 90,500,000
        // µs logs as 00:01:30.5000000.
        DebugService.Log(DebugLogChannel.LevelRush, "LevelRush.OnLevelRushComplete() - completed in " + TimeSpan.FromMilliseconds(m_completedLevelRushStats.currentTimerMicroseconds / 1000.0d).ToString());

        // Reads m_currentLevelRush, which still holds the run here. It is cleared further down, so
        // this line must stay before that.
        LevelRushType currentType = GetCurrentLevelRushType();
        LevelRushData data = GetLevelRushDataByType(currentType);

        // Returning here skips the clear below, so the run stays current.
        if(data == null)
        {
            DebugService.Log(DebugLogChannel.LevelRush, "GetLevelRushDataByType(" + currentType + ") returned null!");
            return;
        }
        // unlock next level rush
        if(m_completedLevelRushStats.heavenRush && m_completedLevelRushStats.healthLeft > 0)
        {
            data.unlockedHellRush = true;
            DebugService.Log(DebugLogChannel.LevelRush, "LevelRush.OnLevelRushComplete() - unlocking hell rush: " + currentType);
        }

        // A best time is stored only when the run ended with health left and
        // IsCurrentLevelRushScoreBetter agrees. The player's current position and backlog ID are
        // stored with it.
        if (m_completedLevelRushStats.healthLeft > 0 && IsCurrentLevelRushScoreBetter(data))
        {
            DebugService.Log(DebugLogChannel.LevelRush, "LevelRush.OnLevelRushComplete() - new best time: " + TimeSpan.FromMilliseconds(m_completedLevelRushStats.currentTimerMicroseconds / 1000.0d).ToString());
            FilePositionData positionData = new FilePositionData();
            Experimental.PlayerLocation.FilePosition filePosition = PlayerLocation.instance.CreateFilePosition();
            positionData.name = BacklogManager.instance.backlogID;
            positionData.position = filePosition.position;
            positionData.rotation = filePosition.rotation;

            MissionData missionData = GameController.Instance.levelData.missionData;

            // With no mission, the level is recorded only as alternateLevelName, taken from the
            // level data's levelID. Otherwise the mission's campaign ID and level ID fill the
            // campaign, level and alternate name fields.
            if(missionData == null)
            {
                DebugService.Log(DebugLogChannel.LevelRush, "LevelRush.OnLevelRushComplete() - Saving backlogFilePosition to default archive level");
                data.backlogFilePosition.missionData = null;
                data.backlogFilePosition.alternateLevelName = GameController.Instance.levelData.levelID;
            }
            else
            {
                DebugService.Log(DebugLogChannel.LevelRush, "LevelRush.OnLevelRushComplete() - Saving backlogFilePosition to default archive level ");
                data.backlogFilePosition.campaignName = missionData.campaign.campaignID;
                data.backlogFilePosition.levelName = missionData.levelID;
                data.backlogFilePosition.alternateLevelName = missionData.levelID;
            }

            data.filePosition = positionData;

            // Stored as the negative score from GetLevelRushScoreMicroseconds, the form
            // IsCurrentLevelRushScoreBetter compares against.
            data.levelRushCompleytedTime = m_completedLevelRushStats.GetLevelRushScoreMicroseconds();
            data.levelRushComplete = true;

            SaveManager.SaveGame();
        }

        // Ends the run; later reads of the finished run go through m_completedLevelRushStats.
        m_currentLevelRush = null;

        // fallback value
        if (m_completedLevelRushStats.levelRushType == LevelRushType.None)
        {
            m_completedLevelRushStats.levelRushType = LevelRushType.RedRush;
            m_completedLevelRushStats.heavenRush = false;
        }
        DebugService.Log(DebugLogChannel.LevelRush, "Time:\t" + TimeSpan.FromMilliseconds(m_completedLevelRushStats.currentTimerMicroseconds / 1000.0d).ToString());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static LevelRushData GetLevelRushDataByType(LevelRushType levelRushType)
    {
        // Aliases share values with the primary names, so AllRed, for example, resolves to
        // redRush. None, Count and any other value give null.
        switch(levelRushType)
        {
            case LevelRushType.None:
                return null;
            case LevelRushType.WhiteRush:
                return GameData.instance.whiteRush;
            case LevelRushType.RedRush:
                return GameData.instance.redRush;
            case LevelRushType.VioletRush:
                return GameData.instance.violetRush;
            case LevelRushType.YellowRush:
                return GameData.instance.yellowRush;
            case LevelRushType.MikeyRush:
                return GameData.instance.mikeyRush;
            default:
                return null;
        }
    }

    ////////////////////////////////////////////////////////////
    /// IsCurrentLevelRushScoreBetter (previous data)
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsCurrentLevelRushScoreBetter(LevelRushData previousData)
    {
        // it can't be better if we didn't play the game :p
        if (m_completedLevelRushStats == null)
        {
            return false;
        }

        // if we have no previous score, then this has to be better:
        if (!previousData.levelRushComplete)
        {
            return true;
        }

        // Example: a 60-second run scores -60,000,000 and beats a stored -75,000,000 (75 seconds),
        // because it is the larger number.
        long currentTimeMicroseconds = m_completedLevelRushStats.GetLevelRushScoreMicroseconds();

        // we want the higher number, i.e. 2005 > 3000 (-2005 best time before -3000)
        return currentTimeMicroseconds > previousData.levelRushCompleytedTime;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UpdateLevelRushTimerMicroseconds(long time)
    {
        // Ignored when no run is active. The value replaces the timer rather than adding to it.
        if (IsLevelRush())
        {
            m_currentLevelRush.currentTimerMicroseconds = time;
        }

        return;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void AdvanceCurrentLevelRushMission()
    {
        if (IsLevelRush())
        {
            // Moves the play position only and does not compare it with the level count;
            // HasBeatenFinalLevelRushLevel does that. Example: with numHitsPerMission 1 and
            // resetHealthAndMiracles on, health 0 is refilled to 1 below, so the final check does
            // not end the run. With the flag off, health stays 0 and OnLevelRushComplete runs.
            m_currentLevelRush.currentLevelIndex++;
            DebugService.Log(DebugLogChannel.LevelRush, "LevelRush.GetCurrentLevelRushMission() - Advancing Level " + m_currentLevelRush.currentLevelIndex);
            //healthLeft will only ever be 1 or less in Hell Rush,
            //But to be a little bit flexible let's still do something like:
            if (MonkiCampaign.instance.resetHealthAndMiracles && m_currentLevelRush.healthLeft < MonkiCampaign.instance.numHitsPerMission)
            {
                m_currentLevelRush.healthLeft = MonkiCampaign.instance.numHitsPerMission;
            }
            
            if (MonkiCampaign.instance.resetHealthAndMiracles)
            {
                m_currentLevelRush.miraclesLeft = MonkiCampaign.instance.numMiraclesPerMission;
            }

            //We need ADVANCE to fail here for the VictoryUI to
            //look for it and go the right way.
            if(m_currentLevelRush.healthLeft <= 0)
            {
                DebugService.Log(DebugLogChannel.LevelRush, "LevelRush.GetCurrentLevelRushMission() - Reached end of level rush");
                OnLevelRushComplete();
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool CanUseMiracle()
    {
        if (m_currentLevelRush != null)
        {
            // False when no run is active.
            return m_currentLevelRush.miraclesLeft > 0;
        }

        return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int MiraclesLeft()
    {
        if (m_currentLevelRush != null)
        {
            return m_currentLevelRush.miraclesLeft;
        }

        return 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UseMiracle()
    {
        //This can stop going below 0 now because we're outright halting
        //on Victory if a miracle will send us below 0.
        m_currentLevelRush.miraclesLeft--;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool HasBeatenFinalLevelRushLevel()
    {
        //Is after so we can check outside of the increment cycle
        //really to see if we've beaten EVERYTHING! (With only 1 hit)
        return GetCurrentLevelRushLevelIndex() >= GetNumLevelsInRush(GetCurrentLevelRushType());
    }

    // Only used to check in OG Code but outside of the cycle;
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool HasBeatenFinalLevelRushLevel_PreadvanceCheck()
    {
        return GetCurrentLevelRushLevelIndex() == GetNumLevelsInRush(GetCurrentLevelRushType()) - 1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static LevelData GetCurrentLevelRushLevelData()
    {
        LevelData levelData = null;
        if (IsLevelRush())
        {
            LevelRushType type = m_currentLevelRush.levelRushType;

            switch (type)
            {
                case LevelRushType.WhiteRush:
                    // randomizedIndex maps play position to array slot; for example, with {2, 0,
                    // 1} the second level played is slot 0.
                    levelData = MonkiCampaign.instance.whiteRush[m_currentLevelRush.randomizedIndex[m_currentLevelRush.currentLevelIndex]];
                    break;
                case LevelRushType.RedRush:
                    if (m_currentLevelRush.heavenRush)
                    {
                        // A heaven Red Rush draws from TheBigFinale's topPerformerAndBig, while
                        // randomizedIndex was built with the length of redRush.
                        levelData = TheBigFinale.instance.topPerformerAndBig[m_currentLevelRush.randomizedIndex[m_currentLevelRush.currentLevelIndex]];
                        break;
                    }
                    levelData = MonkiCampaign.instance.redRush[m_currentLevelRush.randomizedIndex[m_currentLevelRush.currentLevelIndex]];
                    break;
                case LevelRushType.VioletRush:
                    levelData = MonkiCampaign.instance.violetRush[m_currentLevelRush.randomizedIndex[m_currentLevelRush.currentLevelIndex]];
                    break;
                case LevelRushType.YellowRush:
                    levelData = MonkiCampaign.instance.yellowRush[m_currentLevelRush.randomizedIndex[m_currentLevelRush.currentLevelIndex]];
                    break;
                case LevelRushType.MikeyRush:
                    levelData = MonkiCampaign.instance.mikeyRush[m_currentLevelRush.randomizedIndex[m_currentLevelRush.currentLevelIndex]];
                    break;
            }
        }

        // Null when no run is active or the type has no case above.
        return levelData;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int GetNumLevelsInRush(LevelRushType levelRushType)
    {
        // Stays 0 for None, Count or any unlisted value.
        int numLevels = 0;
        switch(levelRushType)
        {
            case LevelRushType.WhiteRush:
                numLevels = MonkiCampaign.instance.whiteRush.Length;
                break;

            case LevelRushType.RedRush:
                numLevels = MonkiCampaign.instance.redRush.Length;
                break;

            case LevelRushType.VioletRush:
                numLevels = MonkiCampaign.instance.violetRush.Length;
                break;

            case LevelRushType.YellowRush:
                numLevels = MonkiCampaign.instance.yellowRush.Length;
                break;

            case LevelRushType.MikeyRush:
                numLevels = MonkiCampaign.instance.mikeyRush.Length;
                break;
        }

        return numLevels;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int GetIndexFromRushType(LevelRushType levelRushType)
    {
        // Stays 0 for None, Count or any unlisted value; the other types take the index
        // MonkiCampaign returns.
        int startIndex = 0;
        switch (levelRushType)
        {
            case LevelRushType.WhiteRush:
                startIndex = MonkiCampaign.instance.GetWhiteRushIndex();
                break;

            case LevelRushType.RedRush:
                startIndex = MonkiCampaign.instance.GetRedRushIndex();
                break;

            case LevelRushType.VioletRush:
                startIndex = MonkiCampaign.instance.GetVioletRushIndex();
                break;

            case LevelRushType.YellowRush:
                startIndex = MonkiCampaign.instance.GetYellowRushIndex();
                break;

            case LevelRushType.MikeyRush:
                startIndex = MonkiCampaign.instance.GetMikeyRushIndex();
                break;
        }

        return startIndex;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UnlockLevelRush(LevelRushType levelRushToUnlock)
    {
        // None and Count have no LevelRushData, so they are logged and ignored.
        if(levelRushToUnlock == LevelRushType.None || levelRushToUnlock == LevelRushType.Count)
        {
            DebugService.Log(DebugLogChannel.LevelRush, "LevelRush.UnlockLevelRush() - bad level type: " + levelRushToUnlock);
            return;
        }

        LevelRushData levelRushData = GetLevelRushDataByType(levelRushToUnlock);

        levelRushData.unlocked = true;
        // Unlocking Red Rush also unlocks its hell rush at once, which is all that UnlockHellRush
        // does.
        if(levelRushToUnlock == LevelRushType.RedRush)
        {
            levelRushData.unlockedHellRush = true;
        }

        // Passes the enum's number, for example 2 for RedRush, then saves.
        StoryMemoryManager.OnLevelRushUnlocked((int)levelRushToUnlock);
        SaveManager.SaveGame();
        return;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsLevelRushUnlocked(LevelRushType levelRushToCheck)
    {
        LevelRushData levelRushData = GetLevelRushDataByType(levelRushToCheck);

        // False for types with no data, such as None.
        return levelRushData != null && levelRushData.unlocked;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsAnyLevelRushUnlocked()
    {
        return IsLevelRushUnlocked(LevelRushType.WhiteRush) 
            || IsLevelRushUnlocked(LevelRushType.RedRush)
            || IsLevelRushUnlocked(LevelRushType.VioletRush)
            || IsLevelRushUnlocked(LevelRushType.YellowRush)
            || IsLevelRushUnlocked(LevelRushType.MikeyRush);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void PlayCurrentLevelRushMission()
    {
        LevelData levelData = GetCurrentLevelRushLevelData();
        // Passes null when no run is active.
        GameController.Instance.LoadLevel(levelData);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UnlockHellRush()
    {
        UnlockLevelRush(LevelRushType.RedRush);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsHellRushUnlocked(LevelRushType levelRush)
    {
        // The flag is kept per type; OnLevelRushComplete sets it for the type just finished.
        LevelRushData levelRushData = GetLevelRushDataByType(levelRush);

        return levelRushData != null && levelRushData.unlockedHellRush;
    }

}
