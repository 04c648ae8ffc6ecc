/*
 * Evaluates an easing curve: maps a normalized time (0 to 1) to the eased progress.
 */
using UnityEngine;

namespace AxKEasing
{
    /// <summary>
    /// Turns a time clamped to 0–1 into eased progress for the chosen curve, and any ease type not
    /// listed falls back to linear.
    /// </summary>
    public static class AxKEase
    {
        public static float SelectEaseValue(float t, EaseType easeType)
        {
            t = Mathf.Clamp01(t);
            switch (easeType)
            {
                case EaseType.EaseInQuad: return t * t;
                case EaseType.EaseOutQuad: return t * (2f - t);
                // The two halves meet at t = 0.5 with 0.5; for example, t = 0.75 gives -1 + 2.5 ×
                // 0.75 = 0.875.
                case EaseType.EaseInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case EaseType.EaseInCubic: return t * t * t;
                case EaseType.EaseOutCubic: return 1f - Mathf.Pow(1f - t, 3f);
                case EaseType.EaseInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
                default: return t;
            }
        }
    }
}
