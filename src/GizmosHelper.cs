/*
 * Gizmo drawing in one call with its colour; the colour in use before the call is restored after.
 */
using UnityEngine;

public static class GizmosHelper
{
    public static void DrawSphere(Vector3 center, float radius, Color color, bool sceneViewOnly = false)
    {
        Color old = Gizmos.color; Gizmos.color = color; Gizmos.DrawSphere(center, radius); Gizmos.color = old;
    }

    public static void DrawWireSphere(Vector3 center, float radius, Color color)
    {
        Color old = Gizmos.color; Gizmos.color = color; Gizmos.DrawWireSphere(center, radius); Gizmos.color = old;
    }

    public static void DrawRay(Ray ray, float distance, Color color)
    {
        Color old = Gizmos.color; Gizmos.color = color; Gizmos.DrawRay(ray.origin, ray.direction * distance); Gizmos.color = old;
    }
}
