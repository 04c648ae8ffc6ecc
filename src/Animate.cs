/*
 * Animation helpers: starting particles, and eased interpolation from a to b by a normalized time.
 */
using UnityEngine;

public static class Animate
{
    public static void PlayParticles(ParticleSystem particles)
    {
        if (particles != null)
        {
            particles.Play();
        }
    }

    public static float EaseInOutSine(float a, float b, float t)
    {
        return Mathf.Lerp(a, b, -(Mathf.Cos(Mathf.PI * Mathf.Clamp01(t)) - 1f) / 2f);
    }

    public static float EaseInExpo(float a, float b, float t)
    {
        t = Mathf.Clamp01(t);
        return Mathf.Lerp(a, b, t <= 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f));
    }
}
