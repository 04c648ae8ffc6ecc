/*
 * Chooses which texture is addressed: the color-height one or the density one.
 */
namespace StixGames.GrassShader
{
    public enum TextureTarget
    {
        ColorHeight, Density
    }
}
