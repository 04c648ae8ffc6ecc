namespace StixGames.GrassShader
{
    public enum DensityMode
    {
        /// <summary>
        /// Cool effect on terrain, not useful on meshes
        /// </summary>
        Value,
        /// <summary>
        /// Uses vertex data. Always sampled on meshes, disable alpha blending in shader to sample on terrain 
        /// </summary>
        Vertex,
        /// <summary>
        /// Uses a second density and height map. Sampled on both meshes and terrain.
        /// </summary>
        Texture
    }
}
