/*
 * A component holding one serialized GhostPlayback reference: the player entering its trigger
 * collider starts that playback (its Event trigger).
 */
using UnityEngine;

public class TriggerGhostPlayback : MonoBehaviour
{
	public GhostPlayback ghostPlayback;

	// The player carries the recorder; anything else passing through is not the player.
	public void OnTriggerEnter(Collider other)
	{
		if (ghostPlayback != null && other.GetComponentInParent<GhostRecorder>() != null && ghostPlayback.m_ghostActorState == GhostPlayback.GhostActorState.WaitingToTrigger)
			ghostPlayback.m_forceTrigger = true;
	}
}
