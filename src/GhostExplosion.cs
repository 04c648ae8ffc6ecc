/*
 * The explosion a ghost's rocket or mine shows where it hit: its particles play each time it is shown.
 */
using UnityEngine;

public class GhostExplosion : MonoBehaviour
{
	public void OnEnable()
	{
		foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
			p.Play();
	}
}
