using System;

[Serializable]
public class LevelRushData {
    public LevelRush.LevelRushType levelRushType;
    public long bestTime_HeavenMicroseconds;
    public long bestTime_HellMicroseconds;

    public bool unlocked;
    public bool seenHellRushHint;
    public bool unlockedHellRush;
}
