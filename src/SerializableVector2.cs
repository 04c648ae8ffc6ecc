/*
 * Holds a Vector2 as two float fields; Save copies x and y in, and Load returns a new Vector2 from
 * them.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

[System.Serializable]
public class SerializableVector2
{
    public float x;
    public float y;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save(Vector2 v)
    {
        x = v.x;
        y = v.y;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Vector2 Load()
    {
        return new Vector2
        {
            x = x,
            y = y
        };
    }
}
