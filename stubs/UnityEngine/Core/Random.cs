// Stand-in for UnityEngine.Random (engine): a System.Random behind the engine's API (int max exclusive, float max inclusive).
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Rng = new System.Random();

        public static void InitState(int seed) => s_Rng = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive) return minInclusive;
            return s_Rng.Next(minInclusive, maxExclusive);
        }
        /// <summary>
        /// NextDouble stays below 1, so this never returns maxInclusive (and value never returns
        /// 1), whereas Unity's float Range and value can return their upper bound.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)s_Rng.NextDouble() * (maxInclusive - minInclusive);
        public static float value => (float)s_Rng.NextDouble();
        public static Vector3 onUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    float m = v.magnitude;
                    if (m > 1e-4f && m <= 1f) return v / m;
                }
            }
        }
        public static Vector3 insideUnitSphere => onUnitSphere * (float)Math.Pow(value, 1.0 / 3.0);
        public static Vector2 insideUnitCircle
        {
            get
            {
                double a = value * Math.PI * 2, r = Math.Sqrt(value);
                return new Vector2((float)(Math.Cos(a) * r), (float)(Math.Sin(a) * r));
            }
        }
        public static Quaternion rotation => Quaternion.LookRotation(onUnitSphere, onUnitSphere);
    }
}
