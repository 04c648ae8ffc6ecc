/*
 * Geometry helpers.
 */
using UnityEngine;

/// <summary>
/// Gives the unnormalized vector pointing from one point to another.
/// </summary>
public static class Shapes
{
    public static Vector3 Direction(Vector3 from, Vector3 to)
    {
        return to - from;
    }
}
