/*
 * A component holding one serialized GhostPlayback reference and nothing else.
 */
using UnityEngine;

public class TriggerGhostPlayback : MonoBehaviour
{
	public GhostPlayback ghostPlayback;
}
