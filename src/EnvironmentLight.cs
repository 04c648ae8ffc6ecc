/*
 * Forces its Light on or off by priority: Critical lights are switched on and Optional lights are
 * switched off. This is applied in the editor on validate, on Awake, and again after every game
 * load. Any change to the light's enabled state made in between is reverted at those points.
 */
using System.Runtime.CompilerServices;
using eToile;
using UnityEngine;

/// <summary>
/// This component basically allows you to dictate which lights to always have turned on, overriding any 
/// player preferences.
/// </summary>
public class EnvironmentLight : MonoBehaviour
{
	[HideInInspector]
	public Light m_light;
	
	public EnvironmentLightPriority priority = EnvironmentLightPriority.Optional;

	public Light LightComponent => m_light ? m_light : m_light = GetComponent<Light>();

	public enum EnvironmentLightPriority
	{
		Critical = 0,
		Optional = 10
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Awake()
	{
		OnValidate();

		// The check on this skips components destroyed since subscribing, because the handler is
		// never removed.
		GameEvents.OnGameLoaded += delegate
		{
			if (this)
				OnValidate();
		};
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnValidate()
	{
		if (priority.Equals(EnvironmentLightPriority.Critical))
		{
			if (LightComponent && LightComponent.enabled.Equals(false))
				LightComponent.enabled = true;
		}
		else if (priority.Equals(EnvironmentLightPriority.Optional))
		{
			if (LightComponent && LightComponent.enabled.Equals(true))
				LightComponent.enabled = false;
		}
	}
}
