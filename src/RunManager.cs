/*
 * The run in progress: its mode (a level rush while one runs), timers, completed levels and data.
 */
using System.Collections.Generic;

public class RunManager
{
    public static RunManager Instance = new RunManager();

    public RunData currentRunData = new RunData();
    public List<string> CompletedLevels = new List<string>();
    public float speedrunLevelTimer;
    public bool usedUndo;

    public GameMode CurrentGameMode { get { return LevelRush.IsLevelRush() ? GameMode.LevelRush : GameMode.Normal; } }
    public GameMode gameMode { get { return CurrentGameMode; } }
    public LevelRush currentLevelRush { get { return LevelRush.instance; } }
    public int numCurrentLevelRushLevelsCompleted { get { return LevelRush.GetCurrentLevelRushLevelIndex(); } }
    // The run's time in seconds: the level rush timer while a rush runs, the total of the rush just
    // completed (until another starts), else the level timer.
    public float SpeedrunTimer
    {
        get
        {
            if (LevelRush.IsLevelRush())
                return LevelRush.GetCurrentLevelRushTimerMicroseconds() / 1000000f;
            LevelRushStats completed = LevelRush.GetCompletedLevelRushStats();
            return completed != null ? completed.currentTimerMicroseconds / 1000000f : speedrunLevelTimer;
        }
    }

    public RunData GetCurrentRunData() { return currentRunData; }
}
