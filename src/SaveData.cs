/*
 * The save's live records: the game data it persists through (GameData), and the player's best
 * time for the sevenster kill with the level it was set in.
 */
public static class SaveData
{
    public static GameData GameData => GameData.instance;

    public static BestTime BestSevenTime;
    public static BestTimeEntry BestSevenPair;

    public struct BestTime
    {
        public long centiseconds;
        // Set when the last time counted came within the near-miss margin of the best without beating it.
        public bool nearMiss;

        // The best time after a run of time: a counted run that beats it (or the first one) replaces it.
        public BestTime UpdateBestTime(bool counts, long time, float nearMissCentiseconds)
        {
            if (!counts) return this;
            if (centiseconds <= 0 || time < centiseconds) return new BestTime { centiseconds = time };
            return new BestTime { centiseconds = centiseconds, nearMiss = time - centiseconds <= nearMissCentiseconds };
        }
    }

    public class BestTimeEntry
    {
        public long centiseconds;
        public string levelID;

        public BestTimeEntry(long centiseconds, string levelID)
        {
            this.centiseconds = centiseconds;
            this.levelID = levelID;
        }
    }
}
