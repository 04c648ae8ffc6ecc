/*
 * The player on this machine as enemies see it: its object, transform and head, and whether a
 * point can see it.
 */
using UnityEngine;

public static class LocalPlayer
{
    public static GameObject player;
    public static Transform _head;

    public static Transform Transform
    {
        get { return player != null ? player.transform : null; }
    }

    public static Transform Head
    {
        get { return _head != null ? _head : Transform; }
    }

    public static bool HasLineOfSight(Vector3 from)
    {
        return player != null && KnitSpace.HasLOS(from, Head.position, Physics.DefaultRaycastLayers);
    }
}
