/*
 * Times play from the moment it wakes; StopTimer writes the seconds played to the Steam stat of
 * that label.
 */
using Steamworks;
using UnityEngine;

public class Steam_TimerController : MonoBehaviour
{
    public enum SteamStatLabels
    {
        MainTimer,
    }

    public static Steam_TimerController Instance;

    public float _startTime;

    private void Awake()
    {
        Instance = this;
        _startTime = Time.unscaledTime;
    }

    public void StopTimer(SteamStatLabels label)
    {
        SteamUserStats.SetStat(label.ToString(), Time.unscaledTime - _startTime);
        SteamUserStats.StoreStats();
    }
}
