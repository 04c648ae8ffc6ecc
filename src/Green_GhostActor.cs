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

	public const int LOOKAHEAD_FRAMES = 6;

	public const float TURN_SPEED = 10f;

	// Turns smoothly toward where the run goes a few frames ahead, its head looking there; the halo shows while it moves.
	public override void SetFrame(GhostFrame frame, Vector3 pos, float angle)
	{
		base.SetFrame(frame, pos, angle);
		GhostFrame[] frames = m_ghostPlayback != null && m_ghostPlayback.m_save != null ? m_ghostPlayback.m_save.frames : null;
		m_lookAheadFrame = frames != null ? frames[Mathf.Min(frame.index + LOOKAHEAD_FRAMES, frames.Length - 1)] : frame;
		Vector3 ahead = m_lookAheadFrame.pos - pos;
		ahead.y = 0f;
		if (ahead.sqrMagnitude > 0.0001f)
			m_rotation = Quaternion.Slerp(m_rotation, Quaternion.LookRotation(ahead), Mathf.Clamp01(TURN_SPEED * Time.deltaTime));
		transform.rotation = m_rotation;
		m_actualAngle = m_rotation.eulerAngles.y;
		bool moving = (pos - m_lastPosition).sqrMagnitude > 0.000001f;
		moveTime = moving ? moveTime + Time.deltaTime : 0f;
		m_lastPosition = pos;
		if (head != null)
			head.LookAt(m_lookAheadFrame.pos + Vector3.up * (head.position.y - pos.y));
		if (halo != null)
			halo.SetActive(moving);
	}
}
