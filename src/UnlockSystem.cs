/*
 * Unlocks and platform stats; the debug key prints the player's Steam stats to the log.
 */
using Steamworks;
using UnityEngine;

public class UnlockSystem : MonoBehaviour
{
    public string[] _debugStatNames = new string[0];

    public void DebugSteamStats()
    {
        foreach (string stat in _debugStatNames)
        {
            SteamUserStats.GetStat(stat, out int value);
            Debug.Log("Steam stat " + stat + " = " + value);
        }
    }
}
