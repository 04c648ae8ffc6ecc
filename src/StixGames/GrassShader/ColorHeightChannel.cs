/*
 * Chooses color, height or both; Both is its own value, not a combination of flags.
 */
namespace StixGames.GrassShader
{
    public enum ColorHeightChannel
    {
        Color, Height, Both
    }
}
