// The boot scene's Steam part: the SteamManager that starts the Steam API and runs its callbacks, and the
// GameOverseer whose achievements back end the achievement syncs read.
using UnityEngine;

public static partial class Boot
{
    static void BuildSteam()
    {
        if (Object.FindObjectOfType<SteamManager>() == null) new GameObject("SteamManager").AddComponent<SteamManager>();
        if (Object.FindObjectOfType<GameOverseer>() == null) new GameObject("GameOverseer").AddComponent<GameOverseer>();
    }
}
