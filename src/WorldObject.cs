/*
 * Marks an object as one of the world's tracked objects, which status changes are recorded for.
 */
using UnityEngine;

public class WorldObject : MonoBehaviour
{
}
