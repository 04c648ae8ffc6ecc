/*
 * A jump the ghosts take: from its start region they arc to its end over jumpHeight at jumpSpeedMult.
 */
using UnityEngine;

public class GhostJump : MonoBehaviour
{
	public Transform start;

	public Transform end;

	public OBB m_startRegion;

	public float jumpHeight;

	public float jumpSpeedMult;

	public bool m_active;

	public const float JUMP_SPEED = 10f;

	public GhostPlayback m_playback;

	public float m_jumpTime;

	// The jump's start region is the box its start transform marks out.
	public void Start()
	{
		if (start != null)
			m_startRegion = OBB.FromTransform(start);
	}

	// A playing ghost reaching the start is carried in an arc of jumpHeight to the end, its run paused meanwhile;
	// it lands on the run's frame nearest the end and plays on from there.
	public void Update()
	{
		if (!m_active)
		{
			if (GhostPlaybackLord.i == null || start == null || end == null)
				return;
			foreach (GhostPlayback playback in GhostPlaybackLord.i.ghostPlaybacks)
			{
				if (playback == null || playback.m_ghostActor == null || playback.m_playbackPaused || playback.m_ghostActorState != GhostPlayback.GhostActorState.Playing || !m_startRegion.Contains(playback.m_ghostActor.transform.position))
					continue;
				m_active = true;
				m_playback = playback;
				m_jumpTime = 0f;
				playback.m_playbackPaused = true;
				break;
			}
			if (!m_active)
				return;
		}
		float length = Vector3.Distance(start.position, end.position) / (JUMP_SPEED * (jumpSpeedMult > 0f ? jumpSpeedMult : 1f));
		m_jumpTime += Time.deltaTime;
		float t = length > 0f ? Mathf.Clamp01(m_jumpTime / length) : 1f;
		m_playback.m_ghostActor.transform.position = Vector3.Lerp(start.position, end.position, t) + Vector3.up * (jumpHeight * 4f * t * (1f - t));
		if (t < 1f)
			return;
		GhostFrame[] frames = m_playback.m_save.frames;
		int landing = m_playback.m_playbackIndex;
		for (int i = m_playback.m_playbackIndex; i < frames.Length; i++)
			if ((frames[i].pos - end.position).sqrMagnitude < (frames[landing].pos - end.position).sqrMagnitude)
				landing = i;
		m_playback.m_playbackTime = Mathf.Max(m_playback.m_playbackTime, frames[landing].time);
		m_playback.m_playbackPaused = false;
		m_active = false;
		m_playback = null;
	}
}
