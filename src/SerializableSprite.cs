/*
 * Stores a sprite as its texture, rect, pivot and pixels-per-unit, using the other serializable
 * wrappers. Save writes into those wrapper instances, so they must already exist.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

[System.Serializable]
public class SerializableSprite
{
    public SerializableTexture2D texture;
    public float pixelsPerUnit;
    public SerializableRect rect;
    public SerializableVector2 pivot;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save(Sprite v)
    {
        texture.Save(v.texture);
        pixelsPerUnit = v.pixelsPerUnit;
        rect.Save(v.rect);
        pivot.Save(v.pivot);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Sprite Load()
    {
        if (texture == null) { return null; }
        Texture2D tex = texture.Load();
        Rect spriteRect = rect.Load();
        Vector2 pixelPivot = pivot.Load();
        // Sprite.pivot is in pixels, while Sprite.Create expects it normalized: a 64x32 rect with
        // pivot (32,16) gives (0.5,0.5). A zero-sized rect falls back to the centre, and a
        // nonpositive pixels-per-unit falls back to 100.
        Vector2 normalizedPivot = new Vector2(
            spriteRect.width > 0 ? pixelPivot.x / spriteRect.width : 0.5f,
            spriteRect.height > 0 ? pixelPivot.y / spriteRect.height : 0.5f);
        float ppu = pixelsPerUnit > 0 ? pixelsPerUnit : 100f;
        return Sprite.Create(tex, spriteRect, normalizedPivot, ppu);
    }
}
