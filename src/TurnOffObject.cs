/*
 * Holds only the list of game objects meant for turning off.
 */
using UnityEngine;

public class TurnOffObject : MonoBehaviour
{
    public GameObject[] gameObjectsToTurnOff;
}
