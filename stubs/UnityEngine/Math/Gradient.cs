// Stand-in for UnityEngine.Gradient, GradientColorKey, GradientAlphaKey and GradientMode (engine): colour keys and alpha keys over 0..1.
using System;

namespace UnityEngine
{
    public enum GradientMode
    {
        Blend = 0,
        Fixed = 1,
        PerceptualBlend = 2,
    }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time)
        {
            color = col;
            this.time = time;
        }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time)
        {
            this.alpha = alpha;
            this.time = time;
        }
    }

    [Serializable]
    public class Gradient
    {
        GradientColorKey[] m_ColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        GradientAlphaKey[] m_AlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public GradientMode mode { get; set; } = GradientMode.Blend;

        public GradientColorKey[] colorKeys
        {
            get => (GradientColorKey[])m_ColorKeys.Clone();
            set
            {
                m_ColorKeys = value == null ? new GradientColorKey[0] : (GradientColorKey[])value.Clone();
                Array.Sort(m_ColorKeys, (a, b) => a.time.CompareTo(b.time));
            }
        }

        public GradientAlphaKey[] alphaKeys
        {
            get => (GradientAlphaKey[])m_AlphaKeys.Clone();
            set
            {
                m_AlphaKeys = value == null ? new GradientAlphaKey[0] : (GradientAlphaKey[])value.Clone();
                Array.Sort(m_AlphaKeys, (a, b) => a.time.CompareTo(b.time));
            }
        }

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }

        public Color Evaluate(float time)
        {
            Color c = Color.white;
            int nc = m_ColorKeys.Length;
            if (nc > 0)
            {
                int i = Segment(nc, k => m_ColorKeys[k].time, time, out float f);
                // PerceptualBlend is mixed here in plain linear RGB, exactly like Blend, unlike
                // Unity, which blends that mode in a perceptual colour space.
                c = i < 0 ? m_ColorKeys[0].color : i >= nc - 1 ? m_ColorKeys[nc - 1].color : Color.LerpUnclamped(m_ColorKeys[i].color, m_ColorKeys[i + 1].color, f);
            }
            int na = m_AlphaKeys.Length;
            if (na > 0)
            {
                int i = Segment(na, k => m_AlphaKeys[k].time, time, out float f);
                c.a = i < 0 ? m_AlphaKeys[0].alpha : i >= na - 1 ? m_AlphaKeys[na - 1].alpha : Mathf.LerpUnclamped(m_AlphaKeys[i].alpha, m_AlphaKeys[i + 1].alpha, f);
            }
            else
            {
                c.a = 1f;
            }
            return c;
        }

        // Index of the key before time (-1 before the first, n-1 at or after the last) and the fraction toward the next key;
        // in Fixed mode the fraction is 1 (the next key's value holds over the whole segment).
        int Segment(int n, Func<int, float> timeOf, float time, out float fraction)
        {
            fraction = 0f;
            if (time <= timeOf(0)) return -1;
            if (time >= timeOf(n - 1)) return n - 1;
            int i = 0;
            while (timeOf(i + 1) < time) i++;
            float t0 = timeOf(i), t1 = timeOf(i + 1);
            fraction = mode == GradientMode.Fixed ? 1f : (t1 > t0 ? (time - t0) / (t1 - t0) : 1f);
            return i;
        }
    }
}
