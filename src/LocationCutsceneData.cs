using UnityEngine;

[CreateAssetMenu]
public class LocationCutsceneData : ScriptableObject {
    public string cutsceneID;
    public LocationData location;
    public float fadeInDuration;
    public float fadeOutDuration;
}
