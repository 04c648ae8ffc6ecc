/*
 * Extension helpers for vectors, colors, transforms, textures, layers, lists and strings. Each
 * method stands alone. Several read a struct property, change one field of the copy and write it
 * back, because Unity returns positions and colors by value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Unity;
using System.Runtime.CompilerServices;

public static class Extensions
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static float GetPitch(this Vector3 v)
    {
        // Elevation above the XZ plane in degrees, from atan2 of y against the horizontal length:
        // (0,1,1) gives atan2(1,1) = 45, and straight down gives -90.
        return Mathf.Atan2(v.y, new Vector2(v.x, v.z).magnitude) * Mathf.Rad2Deg;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static float GetYaw(this Vector3 v)
    {
        // Heading around the Y axis in degrees, measured from +Z toward +X: (1,0,0) gives 90.
        return Mathf.Atan2(v.x, v.z) * Mathf.Rad2Deg;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RotateX(this Vector3 v, float angle)
    {
        float sin = Mathf.Sin(angle);
        float cos = Mathf.Cos(angle);
        float ty = v.y;
        float tz = v.z;
        v.y = (cos * ty) - (sin * tz);
        v.z = (cos * tz) + (sin * ty);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RotateY(this Vector3 v, float angle)
    {
        float sin = Mathf.Sin(angle);
        float cos = Mathf.Cos(angle);
        float tx = v.x;
        float tz = v.z;
        v.x = (cos * tx) + (sin * tz);
        v.z = (cos * tz) - (sin * tx);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RotateZ(this Vector3 v, float angle)
    {
        float sin = Mathf.Sin(angle);
        float cos = Mathf.Cos(angle);
        float tx = v.x;
        float ty = v.y;
        v.x = (cos * tx) - (sin * ty);
        v.y = (cos * ty) + (sin * tx);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static float Truncate(this float value, int digits)
    {
        // Cuts toward zero instead of rounding. With 2 digits, 3.14159 becomes
        // truncate(314.159)/100 = 3.14; with 1 digit, -2.567 becomes -2.5. The math runs in double
        // before the final cast to float.
        double mult = System.Math.Pow(10.0, digits);
        double floatTruncated = System.Math.Truncate(mult * value) / mult;
        return (float)floatTruncated;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetAlpha(this Image img, float alpha)
    {
        // Image.color returns a copy, so the alpha is changed on the copy and assigned back.
        Color c = img.color;
        c.a = alpha;
        img.color = c;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetColor(this Texture2D tex2, Color32 color)
    {
        int width = tex2.width;
        int height = tex2.height;
        Color32[] pixels = new Color32[width * height];
        for (int i = 0; i < width * height; i++)
        {
            pixels[i] = color;
        }

        tex2.SetPixels32(pixels);
        tex2.Apply();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsInLayerMask(this GameObject g, int layerMask)
    {
        // True when the bit for the object's layer is already set in the mask. For layer 3, mask 8
        // gives 8 | 8 == 8 (true), while mask 4 gives 12 != 4 (false).
        return layerMask == (layerMask | (1 << g.layer));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetPositionX(this Transform t, float newX)
    {
        // Transform.position is a struct copy, so one axis is changed on the copy and written
        // back; the Y and Z setters work the same way.
        Vector3 curPos = t.position;
        curPos.x = newX;
        t.position = curPos;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetPositionY(this Transform t, float newY)
    {
        Vector3 curPos = t.position;
        curPos.y = newY;
        t.position = curPos;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetPositionZ(this Transform t, float newZ)
    {
        Vector3 curPos = t.position;
        curPos.z = newZ;
        t.position = curPos;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static float GetPositionX(this Transform t)
    {
        return t.position.x;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static float GetPositionY(this Transform t)
    {
        return t.position.y;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static float GetPositionZ(this Transform t)
    {
        return t.position.z;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DestroyJoint(this FixedJoint j)
    {
        // Unity's overloaded null test also treats an already destroyed joint as null.
        if (j != null)
        {
            GameObject.Destroy(j);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetLayer(this GameObject parent, int layer, bool includeChildren = false)
    {
        parent.layer = layer;
        if (includeChildren)
        {
            // GetComponentsInChildren with true includes inactive descendants and the parent's own
            // transform, so the whole hierarchy ends on the same layer.
            foreach (Transform trans in parent.transform.GetComponentsInChildren<Transform>(true))
            {
                trans.gameObject.layer = layer;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static float Lerp(this Vector2 v2, float t)
    {
        // Treats x as the start and y as the end of a range: (10,20).Lerp(0.25) gives 12.5.
        // Mathf.Lerp clamps t to 0..1.
        return Mathf.Lerp(v2.x, v2.y, t);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static float InverseLerp(this Vector2 v2, float value)
    {
        return Mathf.InverseLerp(v2.x, v2.y, value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<T> ShiftLeft<T>(this List<T> list, int shiftBy)
    {
        // Rotates the list in place and returns the same instance, one step per pass: [a,b,c,d]
        // shifted by 1 becomes [b,c,d,a]. A negative count becomes a right shift, and an empty
        // list with a positive count throws on list[0].
        if (shiftBy < 0) { return list.ShiftRight(-shiftBy); }

        for (int i = 0; i < shiftBy; i++)
        {
            T item = list[0];
            list.RemoveAt(0);
            list.Add(item);
        }

        return list;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<T> ShiftRight<T>(this List<T> list, int shiftBy)
    {
        if (shiftBy < 0) { return list.ShiftLeft(-shiftBy); }

        for (int i = 0; i < shiftBy; i++)
        {
            // Moves the last element to the front each pass: [a,b,c,d] shifted right by 1 becomes
            // [d,a,b,c].
            T item = list[^1];
            list.RemoveAt(list.Count - 1);
            list.Insert(0, item);
        }

        return list;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetLoop(this ParticleSystem p, bool loop)
    {
        // MainModule is a struct that writes through to the particle system, so setting loop on
        // this local copy changes the system.
        ParticleSystem.MainModule main = p.main;
        main.loop = loop;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool EqualsIgnoreCase(this string s, string other)
    {
        // Ordinal comparison ignoring case; a null s throws because Equals is called on it.
        return s.Equals(other, System.StringComparison.OrdinalIgnoreCase);
    }

    // ALTER THE SATURATION OF A COLOR READ FROM THE MATERIAL
    // AKA THE GLOW COLOR
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Color Saturation(this Color col, float amount)
    {
        // Each RGB channel is multiplied by amount, so (0.8,0.4,0.2) with 0.5 becomes
        // (0.4,0.2,0.1).
        Color colNew = new Color();
        Color colOld = col;

        colNew.r = col.r * amount;
        colNew.g = col.g * amount;
        colNew.b = col.b * amount;

        // Reutilize the value of the old alpha
        colNew.a = colOld.a;

        return colNew;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Color Alpha(this Color col, float alpha)
    {
        col.a = alpha;
        return col;
    }
}
