using System.Collections.Generic;
using UnityEngine;

public class GhostPlaybackLord : MonoBehaviour
{
	public static GhostPlaybackLord i;

	public List<GhostPlayback> ghostPlaybacks;

	// The level's one lord: every playback registers with it.
	public void Awake()
	{
		i = this;
	}

	public void Register(GhostPlayback playback)
	{
		if (!ghostPlaybacks.Contains(playback))
			ghostPlaybacks.Add(playback);
	}

	public void OnDestroy()
	{
		if (i == this)
			i = null;
	}
}
