using System.Collections.Generic;
using UnityEngine;

public class GhostPlayback : MonoBehaviour
{
	public enum Actor
	{
		Red,
		White,
		Yellow,
		Violet,
		Green,
		Mikey
	}

	public enum GhostActorState
	{
		WaitingToTrigger,
		PlayingStartUpAnimation,
		Playing,
		Done
	}

	public enum GhostActorTriggerType
	{
		Time,
		Region,
		Event
	}

	public ulong saveId;

	public string startBark;

	public bool FORCESHOW;

	public Vector2 timeRange;

	[HideInInspector]
	public float maxLength;

	public GhostUtils.GhostType ghostType;

	public GhostActorTriggerType triggerType;

	public float ghostActorTriggerTime;

	public Vector2 ghostActorTriggerBounds;

	public Transform ghostActorTriggerRegion;

	public bool runningStart;

	public GhostPlayback precedingActorPlayback;

	public GhostPlayback succeedingActorPlayback;

	public GameObject enableObjectOnComplete;

	public GameObject enableObjectOnStart;

	public float playbackSpeed;

	public float scaleMult;

	public Actor actor;

	public bool m_offsetingPosition;

	public int m_playbackIndex;

	public float m_lastplaybackTime;

	public float m_playbackTime;

	public GhostSave m_save;

	public GhostSave m_save_loadingCache;

	public static int m_loadingCount;

	public bool m_init;

	public bool m_firstUpdate;

	public List<GhostTrigger> m_ghostTriggers;

	public int m_hintLevel;

	public GhostActor m_ghostActor;

	public GhostBullet m_cloneBullet;

	public GameObject m_ghostObject;

	public Plane m_actorTriggerPlane;

	public OBB m_actorTriggerRegion;

	public bool DEBUG;

	public bool m_insightLevelTwo;

	public Vector3 editPos;

	public Quaternion editRot;

	public GhostActorState m_ghostActorState;

	public GhostHintOriginVFX m_ghostHintOriginVFX;

	public bool m_forceTrigger;

	public bool m_playbackPaused;

	public void Start()
	{
		if (GhostPlaybackLord.i != null)
			GhostPlaybackLord.i.Register(this);
		if (playbackSpeed <= 0f)
			playbackSpeed = 1f;
		if (m_ghostActor != null)
			m_ghostActor.gameObject.SetActive(false);
		// The personal ghost plays only when the level has it turned on.
		if (ghostType == GhostUtils.GhostType.PersonalGhost && !FORCESHOW)
		{
			LevelData level = Game.Instance != null ? Game.Instance.GetCurrentLevel() : null;
			if (level == null || !level.personalGhostEnabled)
				return;
			Init(GhostUtils.LoadGhost(ghostType, level.levelID));
		}
	}

	// Takes a save to play: its frames become the ghost's path and its timed events the triggers.
	public void Init(GhostSave save)
	{
		if (save == null || save.frames == null || save.frames.Length == 0)
			return;
		m_save = save;
		m_playbackIndex = 0;
		m_playbackTime = 0f;
		m_lastplaybackTime = 0f;
		maxLength = save.frames[save.frames.Length - 1].time;
		m_ghostTriggers = new List<GhostTrigger>();
		foreach (GhostFrame frame in save.frames)
		{
			if (frame.triggerEvent != (int)GhostFrame.GhostFrameTriggerType.None)
				m_ghostTriggers.Add(new GhostTrigger { type = frame.triggerEvent, time = frame.time, frame = frame, bulletHitPos = frame.bulletHitPos != null ? (Vector3)frame.bulletHitPos : Vector3.zero });
		}
		m_ghostTriggers.Sort();
		m_ghostActorState = GhostActorState.Playing;
		m_init = true;
		m_firstUpdate = true;
		if (m_ghostActor != null)
		{
			m_ghostActor.gameObject.SetActive(true);
			m_ghostActor.Init(this);
		}
		if (enableObjectOnStart != null)
			enableObjectOnStart.SetActive(true);
	}

	// A shot in the recording: a clone of the bullet flies from the ghost to where the shot hit.
	public void FireTrigger(GhostTrigger trigger)
	{
		if (trigger.type < (int)GhostFrame.GhostFrameTriggerType.FiredType || trigger.type >= (int)GhostFrame.GhostFrameTriggerType.DiscardType || m_cloneBullet == null)
			return;
		Vector3 start = m_ghostActor != null ? m_ghostActor.transform.position : trigger.frame.pos;
		GhostBullet bullet = Instantiate(m_cloneBullet);
		bullet.Init((GhostBullet.GhostBulletType)(trigger.type - (int)GhostFrame.GhostFrameTriggerType.FiredType), start, trigger.bulletHitPos);
		trigger.bulletTravelLength = bullet.m_travelLength;
	}

	// Moves the actor along the frames, between the two around the playback time.
	public void Update()
	{
		if (!m_init || m_playbackPaused || m_ghostActorState != GhostActorState.Playing)
			return;
		if (!m_firstUpdate)
		{
			m_lastplaybackTime = m_playbackTime;
			m_playbackTime += Time.deltaTime * playbackSpeed;
		}
		m_firstUpdate = false;
		GhostFrame[] frames = m_save.frames;
		while (m_playbackIndex < frames.Length - 1 && frames[m_playbackIndex + 1].time <= m_playbackTime)
			m_playbackIndex++;
		GhostFrame a = frames[m_playbackIndex];
		GhostFrame b = frames[Mathf.Min(m_playbackIndex + 1, frames.Length - 1)];
		float t = b.time > a.time ? Mathf.Clamp01((m_playbackTime - a.time) / (b.time - a.time)) : 0f;
		a.interpolatedAIndex = a.index;
		a.interpolatedBIndex = b.index;
		foreach (GhostTrigger trigger in m_ghostTriggers)
		{
			if (!trigger.fired && trigger.time <= m_playbackTime)
			{
				trigger.fired = true;
				FireTrigger(trigger);
			}
		}
		if (m_ghostActor != null)
			m_ghostActor.SetFrame(a, Vector3.Lerp(a.pos, b.pos, t), Mathf.LerpAngle(a.angle, b.angle, t));
		if (m_playbackTime >= maxLength)
		{
			m_ghostActorState = GhostActorState.Done;
			if (m_ghostActor != null)
				m_ghostActor.Hide();
			if (enableObjectOnComplete != null)
				enableObjectOnComplete.SetActive(true);
		}
	}
}
