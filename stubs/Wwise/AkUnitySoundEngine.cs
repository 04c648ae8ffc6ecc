// Stand-in for AkUnitySoundEngine (Wwise Unity integration): no sound engine; posted events are recorded with their game object, each with a new playing id.
using System.Collections.Generic;
using UnityEngine;

public static class AkUnitySoundEngine
{
    /// <summary>One event posted by PostEvent (stand-in record).</summary>
    public struct PostedEvent
    {
        public string eventName;
        public GameObject gameObject;
        public uint playingId;
        public float time;
    }

    /// <summary>Every event posted since start (stand-in record: tests read and clear it).</summary>
    public static readonly List<PostedEvent> postedEvents = new List<PostedEvent>();

    private static uint s_NextPlayingId;

    /// <summary>Posts the event on the game object and returns its playing id (never 0, the engine's failure value).</summary>
    public static uint PostEvent(string in_pszEventName, GameObject in_gameObjectID)
    {
        uint id = ++s_NextPlayingId;
        postedEvents.Add(new PostedEvent { eventName = in_pszEventName ?? "", gameObject = in_gameObjectID, playingId = id, time = Time.unscaledTime });
        return id;
    }
}
