// The boot scene's debug parts: Game's console (wired by Wire as Game's part, with its log and input
// lines) and the frame-rate counter, a label the GS.ToggleFPSCounter cheat shows.
using TMPro;
using UnityEngine;

public static partial class Boot
{
    static void BuildConsole()
    {
        var counter = new GameObject("FPSCounter");
        counter.AddComponent<TextMeshProUGUI>();
        counter.AddComponent<FPSCounter>();
    }
}
