/*
 * The grass shader's global inputs: GetGlobalID is the shader property through which the grass
 * learns where the player stands, so it can bend away from them.
 */
using UnityEngine;

public static class GrassEnhancer
{
    public const string GLOBAL_POSITION_PROPERTY = "_GrassInteractorPosition";

    public static int GetGlobalID()
    {
        return Shader.PropertyToID(GLOBAL_POSITION_PROPERTY);
    }
}
