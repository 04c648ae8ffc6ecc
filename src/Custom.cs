/*
 * Small maths helpers.
 */
public static class Custom
{
    /// <summary>Maps value from [inMin, inMax] onto [outMin, outMax], through ease (on the 0..1 position) when given.</summary>
    public static float Map(float value, float inMin, float inMax, float outMin, float outMax, System.Func<float, float> ease)
    {
        float t = inMax == inMin ? 0f : (value - inMin) / (inMax - inMin);
        if (ease != null) t = ease(t);
        return outMin + (outMax - outMin) * t;
    }
}
