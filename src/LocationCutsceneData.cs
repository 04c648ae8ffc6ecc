using UnityEngine;
using UnityEngine.Playables;

[CreateAssetMenu]
public class LocationCutsceneData : PlayableAsset {
    public string cutsceneID;
    public LocationData location;
    public float fadeInDuration;
    public float fadeOutDuration;
    public bool hideDialogueWhileCutscene;
    public float startDelay;
    // Cutscene flag bits set in the story when the cutscene ends (0 for none).
    public int OnCompleteFlag;

    // Time scale while a cutscene plays.
    public static float bossTimeScale = 1f;
    // Set once the cutscene has played through; a played cutscene can be skipped.
    public bool hasPlayed;
    // The timeline's length in seconds (what the director plays to).
    public float timelineLength;
    public override double duration => timelineLength;

    public bool IsSkipValid() {
        return hasPlayed && Input.anyKeyDown;
    }
}
