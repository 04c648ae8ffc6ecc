/*
 * The saved state of one level in the player's world: the level and whether it was completed.
 * WorldData holds one record per level played.
 */
using System.Collections.Generic;

[System.Serializable]
public class SaveLevelStats
{
    public LevelData level;
    public bool completed;

    [System.Serializable]
    public class WorldData
    {
        public List<SaveLevelStats> levels = new List<SaveLevelStats>();

        /// <summary>The record of level; with create, a new one is added when none is held.</summary>
        public SaveLevelStats Get(LevelData level, bool create)
        {
            var s = levels.Find(x => x.level == level);
            if (s == null && create && level != null) levels.Add(s = new SaveLevelStats { level = level });
            return s;
        }

        public SaveLevelStats ToLevelStats(LevelData level) => Get(level, false);
    }
}
