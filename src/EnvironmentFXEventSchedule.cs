/*
 * An asset holding a pool of events and a min–max wait between them. GetNextEvent picks an event
 * at random while avoiding the same index twice in a row, and it remembers the pick in _lastIndex.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[CreateAssetMenu(menuName = "SO/EnvironmentFX/EnvironmentFXEventSchedule")]
public class EnvironmentFXEventSchedule : ScriptableObject
{
	public bool playOnStart;
	
	public EnvironmentFXEvent[] fxEvents;
	public Vector2 timeBetweenEventRange;

	public List<int> viableIndices;
	
	public int _lastIndex;


	[MethodImpl(MethodImplOptions.NoInlining)]
	public float GetRandomEventTime()
	{
		float time = Random.Range(timeBetweenEventRange.x, timeBetweenEventRange.y);
		return time;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public EnvironmentFXEvent GetNextEvent()
	{
		// With three events and a last index of 1, the candidates are 0 and 2. With a single
		// event, the list ends up empty and falls back to repeating the last index.
		viableIndices.Clear();

		for (int i = 0; i < fxEvents.Length; i++)
		{
			if (i.Equals(_lastIndex).Equals(false))
			{
				viableIndices.Add(i);
			}
		}

		if (viableIndices.Count.Equals(0))
			viableIndices.Add(_lastIndex);
		
		_lastIndex= viableIndices[Random.Range(0, viableIndices.Count)];

		EnvironmentFXEvent fxEvent = fxEvents[_lastIndex];
		
		return fxEvent;
	}
}
