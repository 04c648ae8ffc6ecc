/*
 * An asset for one environment event: an ID used for lookup, a light-intensity curve with its
 * duration in seconds, and an optional sound ID.
 */
using System.Runtime.CompilerServices;
using ClockStone;
using eToile;
using UnityEngine;

[CreateAssetMenu(menuName = "SO/EnvironmentFX/EnvironmentFXEvent")]
public class EnvironmentFXEvent : ScriptableObject
{
	public string eventID;

	public AnimationCurve directionalLightAnimation;
	public float directionalLightAnimationDuration;
	public string audioID;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public float GetIntensityAtValue(float t, float originalIntensity)
	{
		// The curve value multiplies the original intensity, so a curve value of 0.5 with an
		// original intensity of 2 gives 1.
		float value = originalIntensity * directionalLightAnimation.Evaluate(t);

		return value;
	}
	
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnPlayEvent()
	{
	}
}
