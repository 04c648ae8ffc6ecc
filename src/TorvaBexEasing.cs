/*
 * Easing curves for UI fades, scales and fills. Ease maps a normalized time (0 to 1) to eased
 * progress; easelib.f holds the same curves by name in (time, duration, start, change, extra)
 * form, answering start + change × eased progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TorvaBexEasing
{
    public enum EaseType
    {
        Linear,
        OutQuint,
        inOutCubic
    }

    public static float Ease(float t, EaseType easeType)
    {
        t = Mathf.Clamp01(t);
        switch (easeType)
        {
            case EaseType.OutQuint: return 1f - Mathf.Pow(1f - t, 5f);
            case EaseType.inOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
            default: return t;
        }
    }

    public static class easelib
    {
        public static readonly Dictionary<string, Func<float, float, float, float, float, float>> f = new Dictionary<string, Func<float, float, float, float, float, float>>
        {
            { "Linear", (t, d, b, c, s) => b + c * Ease(d > 0f ? t / d : 1f, EaseType.Linear) },
            { "OutQuint", (t, d, b, c, s) => b + c * Ease(d > 0f ? t / d : 1f, EaseType.OutQuint) },
            { "inOutCubic", (t, d, b, c, s) => b + c * Ease(d > 0f ? t / d : 1f, EaseType.inOutCubic) },
            { "cubicEaseInOut", (t, d, b, c, s) => b + c * Ease(d > 0f ? t / d : 1f, EaseType.inOutCubic) },
        };
    }
}
