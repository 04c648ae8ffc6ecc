/*
 * The player's run statistics: a count per Stat and, per level, whether it has been beaten.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatsManager : MonoBehaviour
{
    [System.Serializable]
    public class LevelStat
    {
        public bool beaten;
    }

    public static StatsManager _instance;
    public static StatsManager instance { get { if (_instance == null) _instance = FindObjectOfType<StatsManager>(); return _instance; } }

    public List<LevelStat> levelStats = new List<LevelStat>();
    public Dictionary<Stat, int> stats = new Dictionary<Stat, int>();

    public void Awake() { _instance = this; }

    public int GetStatInt(Stat stat) => stats.TryGetValue(stat, out int v) ? v : 0;

    public int NumLevelsBeat() => levelStats.FindAll(l => l.beaten).Count;
}
