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
		// The personal ghost plays only when the level has it turned on (or it is forced to show).
		if (ghostType == GhostUtils.GhostType.PersonalGhost)
		{
			LevelData level = Game.Instance != null ? Game.Instance.GetCurrentLevel() : null;
			if (level == null || (!level.personalGhostEnabled && !FORCESHOW))
				return;
			Init(GhostUtils.LoadGhost(ghostType, level.levelID));
			if (m_init)
				Debug.Log("GhostPlayback :: personal ghost of " + level.levelID + " playing, " + m_save.frames.Length + " frames");
			return;
		}
		// A level hint or an actor's run is shipped by its save id and waits for its trigger; the level's hints
		// show only while its insight games are on (InsightInfo.ToggleInsight).
		if (ghostType == GhostUtils.GhostType.LevelHint || ghostType == GhostUtils.GhostType.Actor)
		{
			LevelData level = Game.Instance != null ? Game.Instance.GetCurrentLevel() : null;
			m_save_loadingCache = null;
			if (ghostType == GhostUtils.GhostType.LevelHint && level != null && !level.insightEnabled && !FORCESHOW)
				return;
			m_save_loadingCache = GhostUtils.LoadGhost(ghostType, saveId.ToString(GhostUtils.Culture));
			if (ghostActorTriggerRegion != null)
				m_actorTriggerRegion = OBB.FromTransform(ghostActorTriggerRegion);
			m_ghostActorState = GhostActorState.WaitingToTrigger;
			m_forceTrigger |= FORCESHOW;
		}
	}

	// Back to waiting for its trigger, to play the run again.
	public void Rewind()
	{
		m_init = false;
		m_forceTrigger = false;
		m_ghostActorState = GhostActorState.WaitingToTrigger;
		if (m_ghostActor != null)
			m_ghostActor.Hide();
	}

	// Whether the waiting ghost starts now: forced (an event, the hint's origin, the preceding ghost done),
	// at its time into the level, or when the player is inside its region.
	public bool IsTriggered()
	{
		if (m_forceTrigger)
			return true;
		switch (triggerType)
		{
			case GhostActorTriggerType.Time:
				float levelTime = Game.Instance != null ? Game.Instance.GetCurrentLevelTimerMicroseconds() / 1000000f : Time.timeSinceLevelLoad;
				return levelTime >= ghostActorTriggerTime;
			case GhostActorTriggerType.Region:
				Vector3 player = RM.ghostRecorder != null ? RM.ghostRecorder.transform.position : RM.playerPosition;
				return m_actorTriggerRegion != null && m_actorTriggerRegion.Contains(player);
			default:
				return false;
		}
	}

	// The trigger fired: its start bark plays, the actor appears at the run's first frame and, unless it starts running, plays its
	// start-up (teleport) for its flash duration before the run plays.
	public void Trigger()
	{
		m_forceTrigger = false;
		Init(m_save_loadingCache);
		if (!m_init)
			return;
		if (!string.IsNullOrEmpty(startBark))
			ClockStone.AudioController.Play(startBark, m_ghostActor != null ? m_ghostActor.transform : transform);
		if (runningStart || m_ghostActor == null)
			return;
		m_ghostActorState = GhostActorState.PlayingStartUpAnimation;
		GhostFrame first = m_save.frames[m_playbackIndex];
		m_ghostActor.SetFrame(first, m_offsetingPosition ? editPos + editRot * first.pos : first.pos, first.angle + (m_offsetingPosition ? editRot.eulerAngles.y : 0f));
		if (m_ghostActor.teleportParticles != null)
			m_ghostActor.teleportParticles.Play();
		m_lastplaybackTime = 0f;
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
		// A time range plays only that part of the run.
		if (timeRange.y > timeRange.x)
		{
			m_playbackTime = timeRange.x;
			maxLength = Mathf.Min(maxLength, timeRange.y);
			while (m_playbackIndex < save.frames.Length - 1 && save.frames[m_playbackIndex + 1].time <= m_playbackTime)
				m_playbackIndex++;
		}
		m_ghostTriggers = new List<GhostTrigger>();
		foreach (GhostFrame frame in save.frames)
		{
			if (frame.time >= m_playbackTime && frame.triggerEvent != (int)GhostFrame.GhostFrameTriggerType.None)
				m_ghostTriggers.Add(new GhostTrigger { type = frame.triggerEvent, time = frame.time, frame = frame, bulletHitPos = frame.bulletHitPos != null ? (Vector3)frame.bulletHitPos : Vector3.zero });
		}
		m_ghostTriggers.Sort();
		m_ghostActorState = GhostActorState.Playing;
		m_init = true;
		m_firstUpdate = true;
		if (m_ghostActor != null)
		{
			m_ghostActor.gameObject.SetActive(true);
			if (scaleMult > 0f)
				m_ghostActor.transform.localScale = Vector3.one * scaleMult;
			m_ghostActor.Init(this);
		}
		if (enableObjectOnStart != null)
			enableObjectOnStart.SetActive(true);
	}

	// A shot in the recording: a clone of the bullet flies from the ghost to where the shot hit.
	public void FireTrigger(GhostTrigger trigger)
	{
		// A discard: a copy of the playback's card (held inactive under it) appears where the ghost stands.
		if (trigger.type >= (int)GhostFrame.GhostFrameTriggerType.DiscardType && trigger.type < (int)GhostFrame.GhostFrameTriggerType.BulletHitType)
		{
			GhostCard card = GetComponentInChildren<GhostCard>(true);
			if (card != null)
				Instantiate(card).Init(m_ghostActor != null ? m_ghostActor.transform.position : trigger.frame.pos, m_ghostActor != null ? m_ghostActor.transform.rotation : Quaternion.identity);
			return;
		}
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
		if (m_ghostActorState == GhostActorState.WaitingToTrigger && !m_init && m_save_loadingCache != null && IsTriggered())
			Trigger();
		if (m_ghostActorState == GhostActorState.PlayingStartUpAnimation && !m_playbackPaused)
		{
			m_lastplaybackTime += Time.deltaTime;
			if (m_lastplaybackTime < m_ghostActor.m_flashDuration)
				return;
			m_lastplaybackTime = m_playbackTime;
			m_ghostActorState = GhostActorState.Playing;
		}
		if (!m_init || m_playbackPaused || m_ghostActorState != GhostActorState.Playing)
			return;
		if (!m_firstUpdate)
		{
			m_lastplaybackTime = m_playbackTime;
			m_playbackTime = Mathf.Min(m_playbackTime + Time.deltaTime * playbackSpeed, maxLength);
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
		Vector3 pos = Vector3.Lerp(a.pos, b.pos, t);
		float angle = Mathf.LerpAngle(a.angle, b.angle, t);
		// A run placed elsewhere in the level: moved by the edit position and turned by the edit rotation.
		if (m_offsetingPosition)
		{
			pos = editPos + editRot * pos;
			angle += editRot.eulerAngles.y;
		}
		if (m_ghostActor != null)
			m_ghostActor.SetFrame(a, pos, angle);
		if (m_playbackTime >= maxLength)
		{
			m_ghostActorState = GhostActorState.Done;
			if (ghostType == GhostUtils.GhostType.PersonalGhost)
				Debug.Log("GhostPlayback :: personal ghost done at " + m_playbackTime.ToString("0.00", GhostUtils.Culture) + " s");
			if (m_ghostActor != null)
				m_ghostActor.Hide();
			if (enableObjectOnComplete != null)
				enableObjectOnComplete.SetActive(true);
			if (succeedingActorPlayback != null)
				succeedingActorPlayback.m_forceTrigger = true;
			if (m_ghostHintOriginVFX != null)
				m_ghostHintOriginVFX.OnPlaybackDone();
		}
	}
}
