/*
 * Feeds unscaled time to a float property on the material of a UI Image or RawImage, so the shader
 * keeps animating even when Time.timeScale is zero. The material is looked up once and cached,
 * with Image taking priority over RawImage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

public class MaterialHelper : MonoBehaviour
{
    public bool passUnscaledTime;
    public string unscaledTimeFloatName;
    public int _unscaledTimeShaderID;
    public Image r;
    public RawImage raw;
    public Material _m;
    public Material _Material
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            if (r == null && raw == null)
            {
                // With neither graphic assigned there is no material, and callers receive null.
                return null;
            }

            if (_m == null)
            {
                if (r != null)
                {
                    r.material = r.material;
                    _m = r.material;
                }
                else if (raw != null)
                {
                    raw.material = raw.material;
                    _m = raw.material;
                }
            }

            return _m;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        _unscaledTimeShaderID = Shader.PropertyToID(unscaledTimeFloatName);
        // Start resolves the property ID that Update relies on and writes an initial value of 0.1.
        _Material.SetFloat(_unscaledTimeShaderID, 0.1f);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        if (!passUnscaledTime) { return; }
        _Material.SetFloat(_unscaledTimeShaderID, Time.unscaledTime);
    }
}
