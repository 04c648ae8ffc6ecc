using System;

[Serializable]
public class LevelRushData {
    public LevelRush.LevelRushType levelRushType;
    public long bestTime_HeavenMicroseconds;
    public long bestTime_HellMicroseconds;

    public bool unlocked;
    public bool seenHellRushHint;
    public bool unlockedHellRush;
    public bool levelRushComplete;
    public long levelRushCompleytedTime;
    public FilePositionData filePosition;
    public BacklogFilePosition backlogFilePosition = new BacklogFilePosition();
    // The results screen's times in milliseconds (lower is better): the best kept and the run just played.
    public long bestScore;
    [NonSerialized]
    public long currentScore;
    public LevelRushMode levelRushMode;

    // Ends the run: its time becomes the best when there was none or it beats it, and the rush counts as completed.
    public void HandleFinish() {
        if (!levelRushComplete || currentScore < bestScore) {
            bestScore = currentScore;
        }
        levelRushComplete = true;
    }

    public enum LevelRushMode {
        Single,
        Full
    }

    // What is saved of one planet's rush: the last checkpoint completed.
    [Serializable]
    public class SavedData {
        public int lastCheckpointCompleted;
    }

    // Where the best run ended: its campaign and level, or the archive level when it had no mission.
    [Serializable]
    public class BacklogFilePosition {
        [NonSerialized]
        public MissionData missionData;
        public string campaignName;
        public string levelName;
        public string alternateLevelName;
    }
}
