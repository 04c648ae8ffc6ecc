// Stand-in for Unity.Mathematics (package): float3 and the math functions the game calls.
using System;

#pragma warning disable CS8981 // the library names its function class in lower case

namespace Unity.Mathematics
{
    [Serializable]
    public struct float3
    {
        public float x;
        public float y;
        public float z;

        public float3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static implicit operator float3(UnityEngine.Vector3 v) => new float3(v.x, v.y, v.z);
        public static implicit operator UnityEngine.Vector3(float3 v) => new UnityEngine.Vector3(v.x, v.y, v.z);

        public override string ToString() => "float3(" + x + "f, " + y + "f, " + z + "f)";
    }

    public static class math
    {
        public static float dot(float3 x, float3 y) => x.x * y.x + x.y * y.y + x.z * y.z;
    }
}
