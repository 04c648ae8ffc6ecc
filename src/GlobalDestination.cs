/*
 * A named place in the world.
 */
using UnityEngine;

public class GlobalDestination : MonoBehaviour
{
    public string id;
}
