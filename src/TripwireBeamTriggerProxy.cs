/*
 * Re-raises Unity's trigger enter, stay and exit messages for this object as events, so another
 * component, such as a weapon subscribing to OnTriggerEntered, can react from elsewhere. With no
 * subscriber, a message is ignored.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class TripwireBeamTriggerProxy : MonoBehaviour
{
	public event Action<Collider> OnTriggerEntered;

	public event Action<Collider> OnTriggerStayed;

	public event Action<Collider> OnTriggerExited;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnTriggerEnter(Collider other)
	{
		if (this.OnTriggerEntered != null)
		{
			this.OnTriggerEntered(other);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnTriggerStay(Collider other)
	{
		if (this.OnTriggerStayed != null)
		{
			this.OnTriggerStayed(other);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnTriggerExit(Collider other)
	{
		if (this.OnTriggerExited != null)
		{
			this.OnTriggerExited(other);
		}
	}
}
