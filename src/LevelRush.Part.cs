/*
 * The instance side of LevelRush, as the menus and leaderboards use it: the rush chosen in the menu
 * (type, heaven mode, shuffle, start time) is started (its first level plays) or restarted through the static API above,
 * and the running rush's time, deaths and penalties are read back for scoring.
 */
using System.Runtime.CompilerServices;

public partial class LevelRush
{
    public static LevelRush instance = new LevelRush();
    public static LevelRush Instance { get { return instance; } }

    public LevelRushType type = LevelRushType.None;
    public bool heavenRush;
    public bool shuffle;
    public long startTimeMicroseconds;
    public LevelRushSetupData setupData = new LevelRushSetupData();
    public LevelRushSetupData heavenSetupData = new LevelRushSetupData();

    public int calculatedCurrentIntegerTimeMS;
    public int accumulatedPenaltyTime;
    public int currentLevelRushDeaths;
    public int MS_DEATH_PENALTY = 5000;
    // Whether the rush's levels may run outside next-gen mode (EnableML4) and whether next-gen mode is asked for (EnableML4is).
    public bool EnableML4;
    public bool EnableML4is;

    // "N of M": levels reached in the running rush, empty when none runs.
    public static string LevelCompleteText
    {
        get { return IsLevelRush() ? GetCurrentLevelRushLevelIndex() + " of " + GetNumLevelsInRush(GetCurrentLevelRushType()) : ""; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetShuffle(bool shuffleLevels)
    {
        shuffle = shuffleLevels;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetLevelRushType(LevelRushType newType, bool heaven)
    {
        type = newType;
        heavenRush = heaven;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetTime(int minutes, int seconds, int milliseconds)
    {
        startTimeMicroseconds = ((minutes * 60L + seconds) * 1000L + milliseconds) * 1000L;
        UpdateLevelRushTimerMicroseconds(startTimeMicroseconds);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartRush()
    {
        SetLevelRush(type, heavenRush, shuffle);
        UpdateLevelRushTimerMicroseconds(startTimeMicroseconds);
        calculatedCurrentIntegerTimeMS = 0;
        accumulatedPenaltyTime = 0;
        currentLevelRushDeaths = 0;
        PlayCurrentLevelRushMission();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RestartRush()
    {
        // The menu goes back to the rush screen it plays under, so the rush's end shows its complete screen afresh.
        if (MainMenu.Instance() != null) MainMenu.Instance().SetState(MainMenu.State.LevelRush);
        StartRush();
    }

    // Keeps the finished rush's score as the best one of its kind when it beats it (a failed rush, no health left, keeps none).
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLevelRushRank()
    {
        if (m_completedLevelRushStats == null || m_completedLevelRushStats.healthLeft <= 0)
        {
            return;
        }
        LevelRushData data = GetLevelRushDataByType(m_completedLevelRushStats.levelRushType);
        if (data != null && IsCurrentLevelRushScoreBetter(data))
        {
            data.levelRushCompleytedTime = m_completedLevelRushStats.GetLevelRushScoreMicroseconds();
            data.levelRushComplete = true;
        }
    }

    // A level of the running rush was won: past its last level the rush completes (keeping its time),
    // its level unloads and the menu shows the rush complete screen,
    // otherwise its next level plays; a rush that advancing ended (no health left) failed: the complete screen shows it failed.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnLevelWon()
    {
        AdvanceCurrentLevelRushMission();
        if (!IsLevelRush())
        {
            if (m_completedLevelRushStats != null)
            {
                GameController.Instance.UnloadLevel();
                MainMenu.Instance()._screenLevelRushComplete.Failed();
                MainMenu.Instance().SetState(MainMenu.State.LevelRushCompleteFailed);
            }
            return;
        }
        if (HasBeatenFinalLevelRushLevel())
        {
            OnLevelRushComplete();
            GameController.Instance.UnloadLevel(); // the player leaves the rush's last level
            MainMenu.Instance()._screenLevelRushComplete.failed = false;
            MainMenu.Instance().SetState(MainMenu.State.LevelRushComplete);
        }
        else
        {
            PlayCurrentLevelRushMission();
        }
    }

    // True while a level of a rush is being played.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsLevel()
    {
        return IsLevelRush();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public LevelData GetTargetLevelData()
    {
        return GetCurrentLevelRushLevelData();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool CurrentLevelRushExists()
    {
        return IsLevelRush();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int CalculateCurrentIntegerTime()
    {
        calculatedCurrentIntegerTimeMS = (int)(GetCurrentLevelRushTimerMicroseconds() / 1000);
        return calculatedCurrentIntegerTimeMS;
    }
}
