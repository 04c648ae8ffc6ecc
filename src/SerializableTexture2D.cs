/*
 * Stores a texture as its raw pixel bytes plus width, height and format, and rebuilds a new
 * Texture2D from them. Load returns null when no bytes were saved or when either dimension is not
 * positive.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

[System.Serializable]
public class SerializableTexture2D
{
    public byte[] bytes;
    public int width;
    public int height;
    public TextureFormat textureFormat;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save(Texture2D tex)
    {
        // Set the width height texture format 
        width = tex.width;
        height = tex.height;
        textureFormat = tex.format;

        bytes = tex.GetRawTextureData();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Texture2D Load()
    {
        if (bytes == null || bytes.Length <= 0) { return null; }
        if(width <= 0 || height <= 0) { return null; }

        // The rebuilt texture has no mipmaps; Apply uploads the loaded bytes.
        Texture2D tex = new Texture2D(width, height, textureFormat, false);
        tex.LoadRawTextureData(bytes);
        tex.Apply();

        return tex;
    }
}
