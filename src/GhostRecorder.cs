/*
 * Holds recording state: a fixed-size frame buffer with an index into it, a ticker, a time offset,
 * and timed trigger saves that carry a bullet id and hit position.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class GhostRecorder : MonoBehaviour
{
	public static CultureInfo Culture = CultureInfo.InvariantCulture;

	public bool m_dontRecord;

	public int m_recordingIndex;

	public const int MAXGHOSTFRAMES = 47000;

	public const float TIMESTEP = 0.033333335f;

	public float m_recordingTicker;

	/// <summary>
	/// Sized with the same literal as MAXGHOSTFRAMES, so the two must change together.
	/// </summary>
	public GhostFrame[] m_recordingFrames = new GhostFrame[47000];

	public float m_timeOffset;

	public bool m_init;

	public List<GhostRecorder.GhostTriggerSave> m_triggers;

	// The recorder sits on the player: it registers itself and starts recording at once.
	public void Awake()
	{
		RM.ghostRecorder = this;
		Init();
	}

	public void Init()
	{
		m_recordingIndex = 0;
		m_recordingTicker = 0f;
		m_triggers = new List<GhostRecorder.GhostTriggerSave>();
		m_init = true;
	}

	// Samples the player once every TIMESTEP of game time, up to MAXGHOSTFRAMES frames.
	public void Update()
	{
		if (!m_init || m_dontRecord)
			return;
		m_recordingTicker += Time.deltaTime;
		while (m_recordingTicker >= TIMESTEP)
		{
			m_recordingTicker -= TIMESTEP;
			RecordFrame();
		}
	}

	public void RecordFrame()
	{
		if (m_recordingIndex >= MAXGHOSTFRAMES)
			return;
		GhostFrame frame = new GhostFrame();
		frame.time = m_timeOffset + m_recordingIndex * TIMESTEP;
		frame.pos = transform.position;
		frame.angle = transform.eulerAngles.y;
		frame.index = m_recordingIndex;
		// The player's camera pitch, and whether its controller stands on the ground.
		Camera cam = GetComponentInChildren<Camera>();
		if (cam != null)
			frame.cameraPitch = cam.transform.localEulerAngles.x;
		CharacterController controller = GetComponent<CharacterController>();
		frame.grounded = controller == null || controller.isGrounded;
		// Triggers saved since the last frame land on this one.
		for (int i = 0; i < m_triggers.Count; i++)
		{
			GhostTriggerSave trigger = m_triggers[i];
			if (trigger.time > frame.time)
				continue;
			frame.triggerEvent = trigger.triggerEvent;
			frame.bulletId = trigger.bulletId;
			frame.bulletHitPos = trigger.bulletHitPos;
			m_triggers.RemoveAt(i);
			break;
		}
		// Leaving the ground is a jump (going up) or a fall; coming back to it a landing.
		GhostFrame last = m_recordingIndex > 0 ? m_recordingFrames[m_recordingIndex - 1] : null;
		if (frame.triggerEvent == (int)GhostFrame.GhostFrameTriggerType.None && last != null && last.grounded != frame.grounded)
			frame.triggerEvent = (int)(frame.grounded ? GhostFrame.GhostFrameTriggerType.Land : frame.pos.y > last.pos.y ? GhostFrame.GhostFrameTriggerType.Jump : GhostFrame.GhostFrameTriggerType.Fall);
		m_recordingFrames[m_recordingIndex] = frame;
		m_recordingIndex++;
	}

	// Saves a timed trigger (jump, fall, land, a shot with its bullet and hit position) for the next frame.
	public void SaveTrigger(GhostFrame.GhostFrameTriggerType triggerEvent, int bulletId = 0, Vector3 bulletHitPos = default(Vector3))
	{
		if (!m_init || m_dontRecord)
			return;
		m_triggers.Add(new GhostTriggerSave { time = m_timeOffset + m_recordingIndex * TIMESTEP, triggerEvent = (int)triggerEvent, bulletId = bulletId, bulletHitPos = bulletHitPos });
	}

	// On completion: the recording becomes the level's personal ghost when its time beats the saved one.
	public bool SaveLevel(string levelName, float totalTime)
	{
		if (m_recordingIndex == 0)
			return false;
		GhostSave best = GhostUtils.LoadGhost(GhostUtils.GhostType.PersonalGhost, levelName);
		if (best != null && best.totalTime <= totalTime)
			return false;
		GhostSave save = new GhostSave();
		save.levelName = levelName;
		save.totalTime = totalTime;
		save.version = GhostUtils.VERSION;
		save.saveId = (ulong)GhostUtils.m_rand.Next();
		save.frames = new GhostFrame[m_recordingIndex];
		System.Array.Copy(m_recordingFrames, save.frames, m_recordingIndex);
		GhostUtils.SaveGhost(GhostUtils.GhostType.PersonalGhost, save);
		Debug.Log("GhostRecorder :: personal ghost of " + levelName + " saved, " + m_recordingIndex + " frames");
		return true;
	}

	// The level is won: the run so far is kept as the current level's personal ghost when it beats the saved one,
	// timed by the level's timer; the recorder stops there.
	public static bool OnLevelComplete()
	{
		GhostRecorder recorder = RM.ghostRecorder;
		LevelData level = Game.Instance != null ? Game.Instance.GetCurrentLevel() : null;
		if (recorder == null || level == null || recorder.m_dontRecord)
			return false;
		recorder.m_dontRecord = true;
		return recorder.SaveLevel(level.levelID, Game.Instance.GetCurrentLevelTimerMicroseconds() / 1000000f);
	}

	public class GhostTriggerSave
	{
		public float time;

		public int triggerEvent;

		public int bulletId;

		public Vector3 bulletHitPos;
	}
}
