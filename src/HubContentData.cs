using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "hubcontentdata.asset", menuName = "Alice/Hub Content Data")]
public class HubContentData : ScriptableObject
{
    public string countdownText;

	public string episodeTitleText;

	public string neonCountdownText;

	public string episodeOutroText;

	public HubActionPlaylist actionPlaylist;

	public HubContentLocationData[] locationData;

    public Dictionary<string, HubContentLocationData> _locationDict;

	public ActorData[] relationshipConversations;

	// Values of the script's own variables, CUSTOM_0 to CUSTOM_2.
	public int[] customVariables = new int[0];

	// Set on the hub script of the main level, which knows what the level can give.
	public bool isMainLevelScript;
}
