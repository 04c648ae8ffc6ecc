/*
 * Holds a Rect as position and size floats. Save copies them in, and Load returns a new Rect with
 * the same x, y, width and height.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

[System.Serializable]
public class SerializableRect
{
    public float x;
    public float y;
    public float width;
    public float height;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save(Rect r)
    {
        x = r.x;
        y = r.y;
        width = r.width;
        height = r.height;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Rect Load()
    {
        return new Rect
        {
            x = x,
            y = y,
            width = width,
            height = height,
        };
    }
}
