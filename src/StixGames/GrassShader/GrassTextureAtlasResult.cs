/*
 * A serializable result of building a texture atlas: the atlas and its size, the count of
 * duplicate textures and the wasted space.
 */
using System;
using UnityEngine;

namespace StixGames.GrassShader {
    [Serializable]
    public class GrassTextureAtlasResult {
        public Texture2D TextureAtlas;
        public int DuplicateTextures;
        public float WastedSpace;
        public int AtlasWidth;
        public int AtlasHeight;
    }
}
