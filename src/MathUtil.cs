/*
 * Small math and lookup helpers: unclamped-free vector interpolation, and finding the live scene
 * entity that stands for a location (named after the location's ID).
 */
using UnityEngine;

public static class MathUtil
{
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return Vector3.Lerp(a, b, t);
    }

    public static T GetEntityFromLocationID<T>(object id) where T : Component
    {
        string name = id?.ToString();
        foreach (var entity in Object.FindObjectsOfType<T>())
        {
            if (entity.name == name)
            {
                return entity;
            }
        }
        return null;
    }
}
