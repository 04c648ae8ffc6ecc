/*
 * Easing as a function of (start, end, normalized time) for a chosen curve.
 */
using System;
using UnityEngine;

namespace AxKEasing
{
    public static class EasingFunction
    {
        public static Func<float, float, float, float> GetEasingFunction(EaseType easeType)
        {
            return (start, end, t) => Mathf.LerpUnclamped(start, end, AxKEase.SelectEaseValue(t, easeType));
        }
    }
}
