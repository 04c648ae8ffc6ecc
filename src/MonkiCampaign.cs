/*
 * The campaign's level rush setup: the levels of each rush, where each rush starts, and the hits
 * and miracles a player gets per mission.
 */
using UnityEngine;

public class MonkiCampaign : MonoBehaviour
{
    public static MonkiCampaign instance;

    public LevelData[] whiteRush;
    public LevelData[] redRush;
    public LevelData[] violetRush;
    public LevelData[] yellowRush;
    public LevelData[] mikeyRush;

    public int numMiraclesPerMission = 1;
    public int numHitsPerMission = 1;
    public bool resetHealthAndMiracles;

    private void Awake()
    {
        instance = this;
    }

    // Every rush starts at its first level.
    public int GetWhiteRushIndex() { return 0; }
    public int GetRedRushIndex() { return 0; }
    public int GetVioletRushIndex() { return 0; }
    public int GetYellowRushIndex() { return 0; }
    public int GetMikeyRushIndex() { return 0; }
}
