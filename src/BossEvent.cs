using UnityEngine;

using UnityEngine.Events;



public class BossEvent : MonoBehaviour

{

	public string EventID;


	public UnityEvent[] EventsToTrigger;


	public int retriggerCount;


	public int m_timesTriggered;

	// Fires the events; after the first time, only as many times again as retriggerCount allows.
	public bool Trigger()
	{
		if (m_timesTriggered > retriggerCount)
		{
			return false;
		}
		m_timesTriggered++;
		foreach (UnityEvent unityEvent in EventsToTrigger)
		{
			unityEvent?.Invoke();
		}
		return true;
	}
}
