/*
 * Blends two post-processing volumes with springs: _weightSpring drives the main volume's weight
 * and _enterLocationSpring drives the location volume's weight. While paused, both weights are
 * forced to zero. The springs advance only for the Map type and only while a LocationController
 * exists. SetWeight and SetWeightEnterLocation set a goal and, when not animated, jump straight to
 * it and apply it at once by calling Update.
 */
using System;
using System.Runtime.CompilerServices;
using ClockStone;
using eToile;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// This is used to animate PP SO settings.
/// </summary>
public class PostProcessingAnimator : MonoBehaviour
{
	public Type _type;
	
	public enum Type
	{
		Map = 10,
		Location = 20
	}

	public Volume _volume;

	public SpringFloat _weightSpring;
	public SpringFloat _enterLocationSpring;
	
	public Volume _locationVolume;

	public bool _paused;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
		if (_paused)
		{
			if (_volume)
			{
				_volume.weight = 0;
			}
			
			if (_locationVolume)
			{
				_locationVolume.weight = 0;
			}
		}
		else if (_type.Equals(Type.Map))
		{
			if (_volume && LocationController.i)
			{
				// The main spring advances only while the volume weight differs from its goal.
				if (_volume.weight.Equals(_weightSpring.goal) == false)
				{
					_weightSpring.Update();
					_volume.weight = _weightSpring.val;
				}
				
				_enterLocationSpring.Update();
				// The location weight eases toward the clamped spring value by real delta time ×
				// 20 of the gap each frame. At 60 frames per second, about a third of the
				// remaining gap closes per frame.
				_locationVolume.weight = Mathf.Lerp(_locationVolume.weight, Mathf.Clamp(_enterLocationSpring.val, 0, 1), Mathf.Clamp(TimeManager.i.realDeltaTime * 20, 0, 1));
			}
		}

		// This runs in every branch, so _volume must be assigned. The volume is disabled only when
		// both the spring value and the weight are exactly zero.
		_volume.enabled = !(_weightSpring.val.Equals(0) && _volume.weight.Equals(0));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetWeight(float weight, bool animate)
	{
		_weightSpring.goal = weight;

		if (animate == false)
		{
			_weightSpring.val = weight;
			Update();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetWeightEnterLocation(float weight, bool animate)
	{
		_enterLocationSpring.goal = weight;

		if (animate == false)
		{
			_enterLocationSpring.val = weight;
			Update();
		}
	}
	
	// "DialogueIn" brings the volume's effect in over the location; any other category takes it out.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetCategory(string category)
	{
		if (category == "DialogueIn")
			AnimateWeightIn();
		else
			AnimateWeightOut();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public System.Collections.IEnumerator TransitionBlur(bool blurIn)
	{
		if (blurIn)
			AnimateWeightIn();
		else
			AnimateWeightOut();
		yield return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void AnimateWeightIn()
	{
		SetWeight(1f, true);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void AnimateWeightOut()
	{
		SetWeight(0f, true);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void AnimateLocationWeightIn()
	{
		SetWeightEnterLocation(1f, true);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void AnimateLocationWeightOut()
	{
		SetWeightEnterLocation(0f, true);
	}
}
