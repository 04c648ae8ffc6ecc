/*
 * Holds the trigger records playback builds from a save's frames, and the serializable save:
 * frames, total time, level name, version and id.
 */
using System;
using UnityEngine;

public partial class GhostTrigger : IComparable<GhostTrigger>
{
	public bool fired;

	public int type;

	public float time;

	public GhostFrame frame;

	public float bulletTravelLength;

	public Vector3 bulletHitPos;
}

[Serializable]
public class GhostSave
{
	public static int MAXGHOSTFRAMES = GhostRecorder.MAXGHOSTFRAMES;

	public GhostFrame[] frames;

	public float totalTime;

	public string levelName;

	public int version;

	public ulong saveId;
}
