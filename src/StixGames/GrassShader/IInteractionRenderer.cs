/*
 * Lets an object hand over the Renderer it uses.
 */
using UnityEngine;

namespace StixGames.GrassShader
{
    public interface IInteractionRenderer
    {
        Renderer GetRenderer();
    }
}
