/*
 * Plays sounds on this object's transform when animation events call OnFootstep, or PlaySound with
 * an audio id.
 */
using UnityEngine;
using ClockStone;
using System.Runtime.CompilerServices;

public class AudioAnimationEvent : MonoBehaviour
{
	public bool dummy;

	public const string ID_FOOTSTEP = "MECH_FOOTSTEP";

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnFootstep()
	{
		PlaySound(ID_FOOTSTEP);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void PlaySound(string sfxID)
	{
		ClockStone.AudioController.Play(sfxID, transform);
	}
}
