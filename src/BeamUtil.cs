/*
 * Shared widths of the crystal beams (inner and outer edge of the beam's glow).
 */
public static class BeamUtil
{
    public const float BEAM_WIDTH = 0.15f;
    public const float BEAM_WIDTH_OUTER = 0.3f;

    public static float GetBeamWidth()
    {
        return BEAM_WIDTH;
    }

    public static float GetBeamWidth2()
    {
        return BEAM_WIDTH_OUTER;
    }
}
