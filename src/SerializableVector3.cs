/*
 * Holds a Vector3 as three float fields and converts implicitly both ways, so it can be assigned
 * from or to a Vector3 directly. The arithmetic operators build new instances and leave both
 * operands unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

[System.Serializable]
public class SerializableVector3
{
    public float x;
    public float y;
    public float z;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save(Vector3 v)
    {
        x = v.x;
        y = v.y;
        z = v.z;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static implicit operator Vector3(SerializableVector3 rValue)
    {
        // A null SerializableVector3 throws here, since Load is called on it.
        return rValue.Load();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static implicit operator SerializableVector3(Vector3 rValue)
    {
        SerializableVector3 temp = new SerializableVector3();
        // Each conversion from Vector3 allocates a new wrapper.
        temp.Save(rValue);
        return temp;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static SerializableVector3 operator -(SerializableVector3 a, SerializableVector3 b)
    {
        // Component-wise: (5,7,9) minus (1,2,3) gives (4,5,6).
        return new SerializableVector3()
        {
            x = a.x - b.x,
            y = a.y - b.y,
            z = a.z - b.z
        };
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static SerializableVector3 operator +(SerializableVector3 a, SerializableVector3 b)
    {
        return new SerializableVector3()
        {
            x = a.x + b.x,
            y = a.y + b.y,
            z = a.z + b.z
        };
    }

    /// <summary>
    /// Lets a Vector3 be added without wrapping it first.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static SerializableVector3 operator +(SerializableVector3 a, Vector3 b)
    {
        return new SerializableVector3()
        {
            x = a.x + b.x,
            y = a.y + b.y,
            z = a.z + b.z
        };
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Vector3 Load()
    {
        return new Vector3
        {
            x = x,
            y = y,
            z = z
        };
    }
}
