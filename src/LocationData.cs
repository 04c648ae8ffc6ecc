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

    // The hub actions at this location: those of the mission in progress, and those the campaign
    // repeats in every mission.
    public HubAction[] GetActions() => ActionsIn(SaveManager.GetGameDataCurrentMission()?.hubContentData);

    public HubAction[] GetUniversalActions() => ActionsIn(CampaignData.instance?.hubContentRepeating);

    HubAction[] ActionsIn(HubContentData content)
    {
        if (content == null || content.locationData == null) return new HubAction[0];
        foreach (HubContentLocationData l in content.locationData)
            if (l != null && l.location == this) return l.locationActions ?? new HubAction[0];
        return new HubAction[0];
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsIngameBG() => locationType == LocationAestheticsType.IngameBG;

    // The location under the names the menus use: its texture, name, ID and music volume.
    public Texture2D backgroundTexture => background != null ? background.texture : null;
    public Texture2D BGGraphic => backgroundTexture;
    public string DisplayName => locationName;
    public string name_loc => locationName;
    public string name_loc_key => locationName;
    public string areaName => locationID;
    public float MusicVol = 1f;

    // Map: the icon of the location, the spawn point a visit starts at, whether it is on the main
    // quest, and the actor met there (the one its first conversation action shows).
    public int mapIconIndex;
    public string spawnPoint = "";
    public bool isMainQuest;

    // The action at this location of that ID (or conversation path).
    [MethodImpl(MethodImplOptions.NoInlining)]
    public HubAction GetHubActionFromPath(string path) => System.Array.Find(GetActions(), a => a != null && (a.ID == path || a.conversationID == path));

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ActorData GetActorAtLocation()
    {
        foreach (HubAction a in GetActions()) if (a != null && a.conversationDisplayActor != null) return a.conversationDisplayActor;
        return null;
    }

}
