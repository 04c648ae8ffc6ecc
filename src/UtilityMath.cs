/*
 * Math helpers for enemy motion: directions between points, a random point on a sphere, frame-rate
 * independent smoothing of velocities and rotations, and a sine swing between two values.
 */
using UnityEngine;

public static class UtilityMath
{
    public static Vector3 GetDirectionFromPoints(Vector3 from, Vector3 to)
    {
        return (to - from).normalized;
    }

    public static Vector3 GetRandomPointOnSphere(Vector3 center, float radius)
    {
        return center + Random.onUnitSphere * radius;
    }

    /// <summary>Moves value toward target by the share speed * deltaTime of the way, at most all of it.</summary>
    public static void SmoothDamp(ref Vector3 value, Vector3 target, float speed, float deltaTime)
    {
        value = Vector3.Lerp(value, target, Mathf.Clamp01(speed * deltaTime));
    }

    public static Quaternion SmoothDamp(Quaternion from, Quaternion to, float speed)
    {
        return Quaternion.Slerp(from, to, Mathf.Clamp01(speed * Time.deltaTime));
    }

    /// <summary>Swings between a and b frequency times a second.</summary>
    public static float Sine(float a, float b, float frequency)
    {
        float t = (Mathf.Sin(Time.time * frequency * Mathf.PI * 2f) + 1f) * 0.5f;
        return Mathf.Lerp(a, b, t);
    }
}
