using UnityEngine;

using UnityEngine.Events;



public class BossEvent : MonoBehaviour

{

	public string EventID;


	public UnityEvent[] EventsToTrigger;


	public int retriggerCount;


	public int m_timesTriggered;
}
