/*
 * A location on the city map: its location data, and pressing it enters the location.
 */
using UnityEngine;

public class MapLocation : MonoBehaviour
{
    public LocationData _locationData;

    public LocationData GetLocationData() => _locationData;

    public void OnPressedButton()
    {
        if (_locationData != null && MainMenu.Instance() != null)
            MainMenu.Instance().EnterLocation(_locationData);
    }
}
