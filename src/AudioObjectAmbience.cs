/*
 * A looping ambient sound placed in the level: while enabled it plays _ambientSFX on this object
 * (its range overridden by _ambientSFXRadiusOverride when set) as a gameplay audio instance, at its
 * start volume times the sound effects and menu volumes (nothing while gameplay audio is muted); a
 * sound stopped from outside starts again. Disabling or destroying it stops the sound.
 */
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
		get { return _ambientAudioObject; }
	}

	public float TargetVolume
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return _ambientSFXStartVol * AudioSettings.GlobalSoundEffectsVol * UIMenuController.CurrentAudioSettings().TargetVolume * GameplayAudioManager.GetVolumeMultiplier(this); }
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnEnable()
	{
		if (!_ambientAudioObject)
			_ambientAudioObject = GameplayAudioManager.SpawnGameplayAudioObject(_ambientSFX, transform, _ambientSFXRadiusOverride, ref _ambientSFXStartVol);
		GameplayAudioManager.RegisterGameplayAudioInstance(this);
		UpdateManager.SubscribeToUpdate(this);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDisable()
	{
		GameplayAudioManager.UnregisterGameplayAudioInstance(this);
		UpdateManager.UnsubscribeFromUpdate(this);
		if (_ambientAudioObject)
			_ambientAudioObject.Stop();
		_ambientAudioObject = null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnUpdate(float deltaTime)
	{
		if (!_ambientAudioObject)
			_ambientAudioObject = GameplayAudioManager.SpawnGameplayAudioObject(_ambientSFX, transform, _ambientSFXRadiusOverride, ref _ambientSFXStartVol);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateSFXRadiusOverride(float newRadius)
	{
		_ambientSFXRadiusOverride = newRadius;
		if (_ambientAudioObject && _ambientAudioObject.primaryAudioSource && newRadius > 0f)
			_ambientAudioObject.primaryAudioSource.maxDistance = newRadius;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDrawGizmosSelected()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDestroy()
	{
		if (_ambientAudioObject)
			_ambientAudioObject.Stop();
	}
}
