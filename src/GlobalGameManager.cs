/*
 * Game-wide manager; ResetAudio unpauses the audio and brings its volume back, as when the player
 * travels to another area.
 */
using UnityEngine;

public class GlobalGameManager : MonoBehaviour
{
	public void ResetAudio()
	{
		AudioListener.pause = false;
		AudioListener.volume = 1f;
	}
}
