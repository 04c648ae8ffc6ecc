/*
 * Sits on the audio listener: each frame it moves the gameplay sounds on for the game's time and the
 * listener's position (GameplayAudioManager).
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class AudioListenerController : MonoBehaviour
{
	public AudioListener _listener;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		if (GetComponent<AudioListener>())
			_listener = GetComponent<AudioListener>();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
		GameplayAudioManager.UpdateTime();
		GameplayAudioManager.UpdateDistance();
	}
}
