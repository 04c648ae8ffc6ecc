using System.Runtime.CompilerServices;
using UnityEngine;
using ClockStone;

public class AudioObjectAmbience : MonoBehaviour, IManagedUpdateBehaviour, GameplayAudioManager.IGameplayAudioInstance
{
	public float _ambientSFXStartVol = 0.5f;

	public AudioObject _ambientAudioObject;

	public string _ambientSFX;

	public float _ambientSFXRadiusOverride;

	public AudioObject AudioObject
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return default; }
	}

	public float TargetVolume
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return 0; }
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnEnable()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDisable()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnUpdate(float deltaTime)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateSFXRadiusOverride(float newRadius)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDrawGizmosSelected()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDestroy()
	{
	}
}
