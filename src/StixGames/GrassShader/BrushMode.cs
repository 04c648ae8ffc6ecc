/*
 * Lists three brush modes, Blend, Add and Subtract, with the values 0 to 2.
 */
namespace StixGames.GrassShader
{
    public enum BrushMode
    {
        Blend, Add, Subtract
    }
}
