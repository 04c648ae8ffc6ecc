/*
 * Extends GhostActor with a holder and teleport particles, plus playback state including a
 * look-ahead frame and a three-slot skip-frame buffer.
 */
using Rewired;
using UnityEngine;

public class Mikey_GhostActor : GhostActor
{
	public Transform holder;

	public ParticleSystem mikeyTeleportParticles;

	public GhostFrame m_lookAheadFrame;

	public float m_actualAngle;

	public Vector3 m_lastPosition;

	public Quaternion m_rotation = Quaternion.identity;

	public GhostFrame[] m_skipFrames = new GhostFrame[3];

	public bool m_reactedToRapture;
}
