// The Audio scene's part: Audio with the toolkit's master AudioController (the loader's blank one, on
// its child) and AudioMixController, as that scene holds them; Game's initialization loads the scene
// and then initializes Audio.
using UnityEngine;

public static partial class Boot
{
    static void BuildAudioScene()
    {
        var go = new GameObject("Audio");
        go.AddComponent<Audio>();
        go.AddComponent<AudioMixController>();
    }
}
