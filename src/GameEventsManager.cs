/*
 * Passes game events to whoever listens for them.
 */
using System;
using UnityEngine;

public class GameEventsManager : MonoBehaviour
{
    public static GameEventsManager _instance;
    public event Action<object> OnEvent;

    public static GameEventsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // When no instance is set, or the old one was destroyed, the first read makes a
                // fresh GameObject carrying the manager.
                _instance = new GameObject("GameEventsManager").AddComponent<GameEventsManager>();
            }
            return _instance;
        }
    }

    public void NotifyEvent(object gameEvent)
    {
        // Listeners get the event object as passed; with no subscribers, nothing happens.
        OnEvent?.Invoke(gameEvent);
    }
}
