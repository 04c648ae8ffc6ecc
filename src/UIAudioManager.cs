/*
 * Plays UI sounds by kind through the audio toolkit; the audio ID is the kind's name in lower case.
 */
using UnityEngine;

public class UIAudioManager : MonoBehaviour
{
	public static UIAudioManager instance;

	private void Awake()
	{
		instance = this;
	}

	public void PlayUISound(UIAudioType.ACTIONSFX_TYPE type)
	{
		ClockStone.AudioController.Play(type.ToString().ToLowerInvariant());
	}
}
