/*
 * One-shot sound effects by id, played through the ClockStone audio toolkit. PlayOneShot hands
 * back an id for the playing sound, which can follow a transform and change its volume; an
 * EmitterGame plays its one-shots on the transform it is attached to.
 */
using UnityEngine;

public static class SFX
{
	public class id
	{
		public ClockStone.AudioObject audioObject;

		public void AttachToTransform(Transform parent)
		{
			if (audioObject != null) audioObject.transform.SetParent(parent, false);
		}

		public void SetVolume(float volume)
		{
			if (audioObject != null) audioObject.volume = volume;
		}
	}

	public class EmitterGame
	{
		public Transform target;

		public void AttachToTransform(Transform parent)
		{
			target = parent;
		}

		public id PlayOneShot(string audioID)
		{
			return new id { audioObject = target != null ? ClockStone.AudioController.Play(audioID, target) : ClockStone.AudioController.Play(audioID) };
		}
	}

	public static id PlayOneShot(string audioID)
	{
		return new EmitterGame().PlayOneShot(audioID);
	}
}
