/*
 * Holds a Vector2Int as two int fields that Save fills and Load turns back into a new Vector2Int.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

[System.Serializable]
public class SerializableVector2Int
{
    public int x;
    public int y;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save(Vector2Int v)
    {
        x = v.x;
        y = v.y;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Vector2Int Load()
    {
        return new Vector2Int
        {
            x = x,
            y = y
        };
    }
}
