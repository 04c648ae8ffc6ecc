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

	public class GhostTriggerSave
	{
		public float time;

		public int triggerEvent;

		public int bulletId;

		public Vector3 bulletHitPos;
	}
}
