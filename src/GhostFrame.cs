/*
 * One recorded sample of a ghost's run, with a trigger event code and the position a bullet hit.
 */
using System;
using UnityEngine;

[Serializable]
public partial class GhostFrame : IComparable<GhostFrame>
{
	public enum GhostFrameTriggerType
	{
		None,
		Jump,
		Fall,
		Land,
		/// <summary>
		/// Codes from FiredType up to DiscardType are shots, FiredType plus the bullet type; codes
		/// from DiscardType up to BulletHitType are discards.
		/// </summary>
		FiredType = 10,
		DiscardType = 1000,
		BulletHitType = 2000
	}

	public int triggerEvent;

	public bool playShotAnimation;

	public float time;

	public Vector3 pos;

	public float angle;

	public float cameraPitch;

	public bool grounded;

	public bool stomping;

	public bool zipLining;

	public int bulletId;

	public SerializableVector3 bulletHitPos;

	/// <summary>
	/// Filled in at run time rather than saved; playback reads index when interpolating.
	/// </summary>
	[NonSerialized]
	public int index;

	[NonSerialized]
	public int interpolatedAIndex;

	[NonSerialized]
	public int interpolatedBIndex;
}
