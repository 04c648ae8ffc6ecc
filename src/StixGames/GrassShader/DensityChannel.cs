/*
 * Names one of the four texture channels, R, G, B and A, with the values 0 to 3.
 */
namespace StixGames.GrassShader
{
    public enum DensityChannel
    {
        R, G, B, A
    }
}
