/*
 * Easing curves as plain functions of a normalized time (0 to 1).
 */
using UnityEngine;

public static class Easing
{
    public static class Quadratic
    {
        public static float In(float t) => t * t;
        public static float Out(float t) => t * (2f - t);
        public static float InOut(float t) => t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
    }

    public static float EaseOutCurve(float t)
    {
        t = Mathf.Clamp01(t);
        return 1f - (1f - t) * (1f - t);
    }
}
