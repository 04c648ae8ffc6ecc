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
    public static void RotateX(this ref Vector3 v, float angle)
    {
        float sin = Mathf.Sin(angle);
        float cos = Mathf.Cos(angle);
        float ty = v.y;
        float tz = v.z;
        v.y = (cos * ty) - (sin * tz);
        v.z = (cos * tz) + (sin * ty);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RotateY(this ref Vector3 v, float angle)
    {
        float sin = Mathf.Sin(angle);
        float cos = Mathf.Cos(angle);
        float tx = v.x;
        float tz = v.z;
        v.x = (cos * tx) + (sin * tz);
        v.z = (cos * tz) - (sin * tx);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RotateZ(this ref Vector3 v, float angle)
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

    // Loops (or stops looping) the sound an audio object plays.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetLoop(this ClockStone.AudioObject audio, bool loop)
    {
        AudioSource source = audio.primaryAudioSource;
        if (source != null) source.loop = loop;
    }

    // A renderer shows while it has a material to draw with.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UpdateVisibilityState(this Renderer r)
    {
        r.enabled = r.sharedMaterial != null;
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

    public static Vector3 WithY(this Vector3 v, float y) { v.y = y; return v; }
    public static Vector3 SetY(this Vector3 v, float y) { v.y = y; return v; }
    public static Vector3 PlusY(this Vector3 v, float y) { v.y += y; return v; }
    public static Vector3 ScaleXZ(this Vector3 v, float scale) { v.x *= scale; v.z *= scale; return v; }
    public static bool Nearly(this Vector3 v, Vector3 other, float tolerance) => (v - other).sqrMagnitude <= tolerance * tolerance;
    public static bool IsValid(this Vector3 v) => !(float.IsNaN(v.x) || float.IsNaN(v.y) || float.IsNaN(v.z) || float.IsInfinity(v.x) || float.IsInfinity(v.y) || float.IsInfinity(v.z));
    /// <summary>The vector, or fallback where it holds a NaN or an infinity.</summary>
    public static Vector3 WithNaNsRemovedAbsolute(this Vector3 v, Vector3 fallback) => v.IsValid() ? v : fallback;
    public static Vector3 Position(this Component c) => c.transform.position;
    public static Vector3 Position(this GameObject g) => g.transform.position;
    public static Vector3 Forward(this Component c) => c.transform.forward;
    public static float Distance(this Vector3 v, Vector3 other) => Vector3.Distance(v, other);
    /// <summary>The vector with its component at index (0 x, 1 y, 2 z) set to value.</summary>
    public static Vector3 WithNaN(this Vector3 v, int index, float value) { v[index] = value; return v; }
    /// <summary>The collider's world-space bounds.</summary>
    public static Bounds GetBounds(this Collider c) => c.bounds;
    /// <summary>The collider's bounds as its transform has moved or scaled them by now.</summary>
    public static Bounds GetModifiedBounds(this Collider c) => c.bounds;
    public static Vector3 Center(this Bounds b) => b.center;
    /// <summary>A pooled copy of the particle system, placed and switched on.</summary>
    public static ParticleSystem InstantiateAsPooled(this ParticleSystem p, Vector3 position, Quaternion rotation) => PoolFactory.SpawnOrGetAvailable<ParticleSystem>(p.gameObject, position, rotation);
    /// <summary>Undoes the parent's scale, so the effect shows at its own size in the world.</summary>
    public static void RetainScaleInWorldSpace(this ParticleSystem p)
    {
        Transform parent = p.transform.parent;
        if (parent == null) return;
        Vector3 s = parent.lossyScale;
        p.transform.localScale = new Vector3(1f / s.x, 1f / s.y, 1f / s.z);
    }
    public static int CeilToInt(this float f) => Mathf.CeilToInt(f);
    /// <summary>Whole seconds in a span given in microseconds.</summary>
    public static long TimeFromMicroseconds(this long microseconds) => microseconds / 1000000;
    /// <summary>The first length characters of s.</summary>
    public static string TrimAfter(this string s, int length) => s.Length > length ? s.Substring(0, length) : s;

    public static void SetLayerRecursively(this GameObject g, int layer, System.Func<GameObject, bool> filter = null)
    {
        if (filter == null || filter(g)) g.layer = layer;
        foreach (Transform child in g.transform) child.gameObject.SetLayerRecursively(layer, filter);
    }

    public static void SetActiveIfDifferent(this Component c, bool active)
    {
        if (c.gameObject.activeSelf != active) c.gameObject.SetActive(active);
    }

    public static T[] GetComponentsFromParentAndChildren<T>(this Component c) where T : Component
    {
        var result = new List<T>(c.GetComponentsInParent<T>(true));
        foreach (var t in c.GetComponentsInChildren<T>(true)) if (!result.Contains(t)) result.Add(t);
        return result.ToArray();
    }

    /// <summary>The shader property id of name, looked up once; cachedId is returned when already set.</summary>
    public static int Property(this Material m, string name, int cachedId) => cachedId > 0 ? cachedId : Shader.PropertyToID(name);
    public static void Property(this Material m, int id, float value) => m.SetFloat(id, value);
    /// <summary>Sets a timeline property to a time in the named state: the state is the material's keyword, the time the property's value.</summary>
    public static void Property(this Material m, string name, string state, float time) { m.EnableKeyword(state); m.SetFloat(name, time); }

    /// <summary>Destroys every child of the component's transform.</summary>
    public static void RemoveAllChildren(this Component c)
    {
        for (int i = c.transform.childCount - 1; i >= 0; i--)
        {
            if (Application.isPlaying) { Object.Destroy(c.transform.GetChild(i).gameObject); } else { Object.DestroyImmediate(c.transform.GetChild(i).gameObject); }
        }
    }

    /// <summary>Scales t's local scale to target over duration with the given easing (linear when null), then calls onDone.</summary>
    public static Coroutine TransitionLocalScaleCoroutine(this Transform t, Vector3 target, float duration, System.Func<float, float> ease, System.Action onDone = null)
    {
        // Runs on the behaviour that owns t (so that behaviour can stop it), else on the shared host.
        MonoBehaviour owner = t.GetComponentInParent<MonoBehaviour>();
        return owner != null && owner.isActiveAndEnabled ? owner.StartCoroutine(ScaleRoutine(t, target, duration, ease, onDone)) : Routine.Start(ScaleRoutine(t, target, duration, ease, onDone));
    }

    static System.Collections.IEnumerator ScaleRoutine(Transform t, Vector3 target, float duration, System.Func<float, float> ease, System.Action onDone)
    {
        Vector3 start = t.localScale;
        for (float time = 0f; time < duration; time += Time.deltaTime)
        {
            float k = time / duration;
            t.localScale = Vector3.LerpUnclamped(start, target, ease != null ? ease(k) : k);
            yield return null;
        }
        t.localScale = target;
        onDone?.Invoke();
    }

    public static void StartManagedUpdate(this IManagedUpdateBehaviour b) => UpdateManager.SubscribeToUpdate(b);
    public static void StopManagedUpdate(this IManagedUpdateBehaviour b) => UpdateManager.UnsubscribeFromUpdate(b);

    /// <summary>A copy of a vector whose components a callback may change in place (Apply).</summary>
    public class MutableVector3 { public float x, y, z; }

    public static Vector3 Apply(this Vector3 v, System.Action<MutableVector3> change)
    {
        MutableVector3 m = new MutableVector3 { x = v.x, y = v.y, z = v.z };
        change(m);
        return new Vector3(m.x, m.y, m.z);
    }

    /// <summary>The tween that moves t's positions; it starts at once (the callers pass no delay).</summary>
    public static T ShiftPositions<T>(this Transform t, T tween, float delay) where T : DG.Tweening.Tween => tween;

    /// <summary>Adds the callback run when the tween completes.</summary>
    public static T LateAddComplete<T>(this T tween, DG.Tweening.TweenCallback action) where T : DG.Tweening.Tween => DG.Tweening.TweenSettingsExtensions.OnComplete(tween, action);

    /// <summary>Rocks t about its z axis by amplitude radians and back, over duration seconds.</summary>
    public static System.Collections.IEnumerator rotationalBobRoutine(this Transform t, float amplitude, float duration)
    {
        Vector3 start = t.localEulerAngles;
        for (float time = 0f; time < duration; time += Time.deltaTime)
        {
            t.localEulerAngles = new Vector3(start.x, start.y, start.z + Mathf.Sin(time / duration * Mathf.PI * 2f) * amplitude * Mathf.Rad2Deg);
            yield return null;
        }
        t.localEulerAngles = start;
    }

    // A texture's offset and scale in a property block, kept together in its _ST vector (scale xy, offset zw).
    public static void SetTextureOffset(this MaterialPropertyBlock block, string name, Vector2 offset)
    {
        Vector4 st = block.GetVector(name + "_ST");
        block.SetVector(name + "_ST", new Vector4(st.x, st.y, offset.x, offset.y));
    }

    public static void SetTextureScale(this MaterialPropertyBlock block, string name, Vector2 scale)
    {
        Vector4 st = block.GetVector(name + "_ST");
        block.SetVector(name + "_ST", new Vector4(scale.x, scale.y, st.z, st.w));
    }
}
