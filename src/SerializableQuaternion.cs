/*
 * Holds a Quaternion as its four raw components. Save copies them in, and Load rebuilds a
 * Quaternion from them without normalizing.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

[System.Serializable]
public class SerializableQuaternion
{
    public float x;
    public float y;
    public float z;
    public float w;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save(Quaternion q)
    {
        x = q.x;
        y = q.y;
        z = q.z;
        w = q.w;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Quaternion Load()
    {
        return new Quaternion
        {
            x = x,
            y = y,
            z = z,
            w = w
        };
    }
}
