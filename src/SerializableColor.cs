/*
 * Holds a Color as four plain float fields so serializers can store it. Save copies the channels
 * in, and Load builds a new Color from them without clamping.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

[System.Serializable]
public class SerializableColor
{
    public float r;
    public float g;
    public float b;
    public float a;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save(Color c)
    {
        r = c.r;
        g = c.g;
        b = c.b;
        a = c.a; 
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Color Load()
    {
        return new Color()
        {
            r = r,
            g= g,
            b= b,
            a = a
        };
    }

}
