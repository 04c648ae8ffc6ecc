/*
 * Moves the player's party through the world; SetPartyLocation puts it at a destination.
 */
using UnityEngine;

public class MovementPathfinder : MonoBehaviour
{
    public static MovementPathfinder instance;

    public void Awake() { instance = this; }

    public void SetPartyLocation(GlobalDestination goal)
    {
        if (Player.instance != null) Player.instance.transform.position = goal.transform.position;
    }
}
