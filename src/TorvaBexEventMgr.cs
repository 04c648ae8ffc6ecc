/*
 * The framework's event hub: plays UI sounds by audio ID through the audio toolkit, and calls
 * the listeners of an event type when it is raised.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TorvaBexEventMgr : MonoBehaviour
{
	public static TorvaBexEventMgr instance;

	private readonly Dictionary<EventTypes, Action> _listeners = new Dictionary<EventTypes, Action>();

	private void Awake()
	{
		instance = this;
	}

	public ClockStone.AudioObject RaisePlayUISound(string soundID, int priority = 0, bool deferred = false, Transform parent = null, float delay = 0f, float volume = 1f, float startTime = 0f, float maxVolume = 1f)
	{
		if (parent != null)
			return ClockStone.AudioController.Play(soundID, parent, Mathf.Min(volume, maxVolume), delay, startTime);
		return ClockStone.AudioController.Play(soundID, Mathf.Min(volume, maxVolume), delay, startTime);
	}

	public void AddListener(EventTypes type, Action listener)
	{
		_listeners.TryGetValue(type, out Action current);
		_listeners[type] = current + listener;
	}

	public void Raise(EventTypes type)
	{
		if (_listeners.TryGetValue(type, out Action listeners))
			listeners?.Invoke();
	}
}
