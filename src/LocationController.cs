/*
 * The controller of the location that is loaded: LocationController.i is the live one, or null
 * when no location is loaded.
 */
using UnityEngine;

public class LocationController : MonoBehaviour
{
	public static LocationController i;

	public void Awake()
	{
		i = this;
	}

	public void OnDestroy()
	{
		if (i == this) i = null;
	}
}
