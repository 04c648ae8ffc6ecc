/*
 * Short-named easing curves: Arc follows a quarter circle, starting slowly and ending fast.
 */
using UnityEngine;

namespace AxKEasing
{
    public static class t
    {
        public static float Arc(float x)
        {
            x = Mathf.Clamp01(x);
            return 1f - Mathf.Sqrt(1f - x * x);
        }
    }
}
