/*
 * Extends GhostActor with head, particle, renderer and halo references, plus playback state such
 * as a look-ahead frame and rotation.
 */
using Rewired;
using UnityEngine;

public class Green_GhostActor : GhostActor
{
	public Transform head;

	public ParticleSystem mikeyTeleportParticles;

	public SkinnedMeshRenderer skinnedRenderer;

	public GhostFrame m_lookAheadFrame;

	public GameObject halo;

	public float m_actualAngle;

	public Vector3 m_lastPosition;

	public Quaternion m_rotation = Quaternion.identity;

	public float moveTime;
}
