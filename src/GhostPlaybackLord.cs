using System.Collections.Generic;
using UnityEngine;

public class GhostPlaybackLord : MonoBehaviour
{
	public static GhostPlaybackLord i;

	public List<GhostPlayback> ghostPlaybacks;
}
