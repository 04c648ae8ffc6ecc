/*
 * Periods (in seconds) of the perlin noise channels that Utils samples for shakes, and the scale
 * applied to the sampled vector.
 */
public static class PerlinNoise
{
    public const float G = 1.7f;
    public const float A = 2.3f;
    public const float BB = 3.1f;
    public const float GA = 1.9f;
    public const float P = 2.9f;
    public const float QQ = 3.7f;
    public const float AMPLIFIER = 1f;
}
