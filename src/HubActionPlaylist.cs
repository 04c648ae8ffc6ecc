using System;

[Serializable]
public struct HubActionPlaylist
{
	public HubAction[] actionPlaylist;

	public Action onComplete;
}
