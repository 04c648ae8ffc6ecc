/*
 * Serializable hub entry that pairs a location with its visibility state and its actions.
 */
using UnityEngine;

[System.Serializable]
public class HubContentLocationData
{
    public LocationData location;

    public LocationState state;

    public HubAction[] locationActions;

    public enum LocationState
    {
        Hidden = 0,
        Active = 10,
    }

}
