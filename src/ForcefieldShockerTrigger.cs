/*
 * Holds a shocker mask object and reacts to colliders entering its trigger.
 */
using UnityEngine;

public class ForcefieldShockerTrigger : MonoBehaviour
{
	public GameObject shockerMask;

	public void OnTriggerEnter(Collider other)
	{
		other.GetComponent<Enemy>();
	}
}
