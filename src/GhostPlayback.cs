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
}
