/*
 * Stores settings for the AudioSource that RequireComponent keeps on this object: a source type
 * and a volume override the inspector limits to 0 to 1.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioSourceHelper : MonoBehaviour
{
	public enum AudioSourceType
	{
		SFX = 0,
		SFX_UI = 5,
		AMBIENCE = 10,
		MUSIC = 20
	}

	public AudioSource source;

	[Range(0f, 1f)]
	public float volumeOverride = 1f;

	public AudioSourceType audioType;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnValidate()
	{
	}
}
