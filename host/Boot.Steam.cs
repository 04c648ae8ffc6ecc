// The boot scene's Steam part: the SteamManager that starts the Steam API and runs its callbacks.
using UnityEngine;

public static partial class Boot
{
    static void BuildSteam()
    {
        if (Object.FindObjectOfType<SteamManager>() == null) new GameObject("SteamManager").AddComponent<SteamManager>();
    }
}
