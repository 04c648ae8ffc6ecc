using System.Runtime.CompilerServices;
using UnityEngine;

[CreateAssetMenu()]
public class LocationData : ScriptableObject
{
    public string locationID;
    public string locationName;
    public string goToLocationKey;
	[Tooltip("This is when someone hovers on a button")]
	public string[] actionDescriptions;
    public enum LocationAestheticsType {
        TextureBG = 0,
        IngameBG = 10
    }

    public LocationAestheticsType locationType = LocationAestheticsType.TextureBG;

    public Sprite background = null;
    public LocationBGManager.VFX vfx = LocationBGManager.VFX.None;

    public SceneField ingameLevelScene;
    public SceneField ingameEnvironmentScene;

    public LocationData exitLocation = null;

    public bool playHubActionOnExit = false;
    public HubAction hubActionOnExit;

    public string musicID;
    public bool noMusic = false;
    public string ambienceID;

    public string transitionSFXOverride_Enter;
    public string transitionSFXOverride_Exit;

    public Vector3 bgCameraDialoguePosition = new Vector3(0, 1f, -10f);
    public float bgCameraDialogueOrthoSize = 4.2f;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsTextureBG() => locationType == LocationAestheticsType.TextureBG;
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsIngameBG() => locationType == LocationAestheticsType.IngameBG;

}
