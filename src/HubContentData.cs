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
}
