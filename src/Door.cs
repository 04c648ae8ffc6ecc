/*
 * A door that opens once the room's combat is over.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public static bool _combatComplete;
}
