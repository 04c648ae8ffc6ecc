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

	public const int LOOKAHEAD_FRAMES = 6;

	public const float TURN_SPEED = 10f;

	// Keeps the last three frames and stands at their average, so a skipped frame does not jerk it; its holder
	// turns toward where the run goes a few frames ahead. A jump of more than a frame's run teleports it.
	public override void SetFrame(GhostFrame frame, Vector3 pos, float angle)
	{
		for (int i = m_skipFrames.Length - 1; i > 0; i--)
			m_skipFrames[i] = m_skipFrames[i - 1];
		m_skipFrames[0] = new GhostFrame { pos = pos, angle = angle, index = frame.index, time = frame.time };
		Vector3 sum = Vector3.zero;
		int count = 0;
		foreach (GhostFrame f in m_skipFrames)
			if (f != null && (f.pos - pos).sqrMagnitude < 4f)
			{
				sum += f.pos;
				count++;
			}
		if (m_init && (pos - m_lastPosition).sqrMagnitude >= 4f && mikeyTeleportParticles != null)
			mikeyTeleportParticles.Play();
		base.SetFrame(frame, sum / count, angle);
		GhostFrame[] frames = m_ghostPlayback != null && m_ghostPlayback.m_save != null ? m_ghostPlayback.m_save.frames : null;
		m_lookAheadFrame = frames != null ? frames[Mathf.Min(frame.index + LOOKAHEAD_FRAMES, frames.Length - 1)] : frame;
		Vector3 ahead = m_lookAheadFrame.pos - pos;
		ahead.y = 0f;
		if (ahead.sqrMagnitude > 0.0001f)
			m_rotation = Quaternion.Slerp(m_rotation, Quaternion.LookRotation(ahead), Mathf.Clamp01(TURN_SPEED * Time.deltaTime));
		m_actualAngle = m_rotation.eulerAngles.y;
		(holder != null ? holder : transform).rotation = m_rotation;
		m_lastPosition = pos;
	}
}
