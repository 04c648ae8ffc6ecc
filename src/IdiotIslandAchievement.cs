/*
 * When the player enters, adds one to the BLOCKS_STOOD integer through AetherBridge if it is
 * initialized, ignores any exception from that update, and switches the component off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IdiotIslandAchievement : MonoBehaviour
{
	public void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag("Player"))
		{
			return;
		}
		try
		{
			if (AetherBridge.IsInitialized)
			{
				AetherBridge.Int("BLOCKS_STOOD", AetherBridge.Int("BLOCKS_STOOD") + 1);
			}
		}
		catch
		{
		}
		base.enabled = false;
	}
}
