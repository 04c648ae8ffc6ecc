/*
 * Gameplay metrics: each event is written to the log as one line, its name followed by its
 * fields (name=value), for the analytics of staging, mission and level rush completion, and
 * the store's purchase history.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// Each CallEvent_ method hands Send an event name and its fields as name/value pairs, and Send
/// writes them as one Debug.Log line. For example, CallEvent_LevelRushCompleted("A", 2, 5u, ...)
/// logs "Metrics: LevelRushCompleted route=A currentLoop=2 levelIndex=5 ...". The class keeps no
/// state, so the methods can be called in any order.
/// </summary>
public static class Metrics
{
    public static void CallEvent_StagingEntered(string route, int currentLoop, uint levelIndex, bool interBossBattle, int musicSoundSetting, int sfxSoundSetting, string powerName, string speedInfo, int screenPositionIndex)
    {
        Send("StagingEntered", ("route", route), ("currentLoop", currentLoop), ("levelIndex", levelIndex), ("interBossBattle", interBossBattle), ("musicSoundSetting", musicSoundSetting), ("sfxSoundSetting", sfxSoundSetting), ("powerName", powerName), ("speedInfo", speedInfo), ("screenPositionIndex", screenPositionIndex));
    }

    public static void CallEvent_MissionCompleted(string route, int currentLoop, uint levelIndex, float invisibleTime, int powerNotUsedAmount, string levelSpeedStr, string powerName, int ResultsInsight, int ResultsLaurel, int deathCount)
    {
        // The levelSpeedStr argument is logged under the key levelSpeed, not under its parameter
        // name.
        Send("MissionCompleted", ("route", route), ("currentLoop", currentLoop), ("levelIndex", levelIndex), ("invisibleTime", invisibleTime), ("powerNotUsedAmount", powerNotUsedAmount), ("levelSpeed", levelSpeedStr), ("powerName", powerName), ("ResultsInsight", ResultsInsight), ("ResultsLaurel", ResultsLaurel), ("deathCount", deathCount));
    }

    public static void CallEvent_LevelRushCompleted(string route, int currentLoop, uint levelIndex, float invisibleTime, string levelSpeedStr, string powerName, int ResultsInsight, int ResultsLaurel)
    {
        Send("LevelRushCompleted", ("route", route), ("currentLoop", currentLoop), ("levelIndex", levelIndex), ("invisibleTime", invisibleTime), ("levelSpeed", levelSpeedStr), ("powerName", powerName), ("ResultsInsight", ResultsInsight), ("ResultsLaurel", ResultsLaurel));
    }

    public static void CallEvent_PurchaseHistory()
    {
        Send("PurchaseHistory");
    }

    /// <summary>
    /// Each value is appended through StringBuilder.Append(object), which uses its ToString, so the
    /// decimal separator of a float follows the current culture. A null value leaves nothing after
    /// the "=". With no fields, as in CallEvent_PurchaseHistory, the line is only "Metrics:
    /// PurchaseHistory".
    /// </summary>
    static void Send(string eventName, params (string name, object value)[] fields)
    {
        StringBuilder line = new StringBuilder("Metrics: ").Append(eventName);
        foreach ((string name, object value) in fields)
            line.Append(' ').Append(name).Append('=').Append(value);
        Debug.Log(line.ToString());
    }
}
