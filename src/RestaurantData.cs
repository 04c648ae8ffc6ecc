/*
 * The restaurant shown on the map: its name.
 */
using UnityEngine;

public class RestaurantData : ScriptableObject
{
	public string restaurantName;
}
