/*
 * Produces camera offsets from Perlin noise for a handheld sway and a shake, each scaled by an
 * animatable amount. Update recomputes only when an amount has changed since the previous frame,
 * and caches the results in m_localPosition and m_cameraTargetInternal. With ExecuteInEditMode it
 * also runs in the editor, so animated amounts preview there.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlayerCamAnimHelper : MonoBehaviour
{

    // Animatable Settings
    [Header("Animatable Controls")]
    [Range(0, 1)]
    public float handheldAmount;
    
    // Range is placeholder, should only need 1-0 for now
    [Range(0, 1)]
    public float shakeAmount;

    // Uses Perlin Noise
    // https://docs.unity3d.com/ScriptReference/Mathf.PerlinNoise.html

    // Handheld Settings
    [Header("Handheld Settings")]
    public float handheldMaxDist;
    public float handheldFrequency;
    [Range(0, 1)]
    public float handheldRotationRatio;

    // Shake Settings
    [Header("Shake Settings")]
    public float shakeMaxDist;
    public float shakeFrequency;

    // Cached Values
    public Vector3 m_localPosition;

    public Quaternion m_localRotation;    
    public Vector3 m_cameraTargetInternal;

    public float m_lastHandheldAmount;
    public float m_lastShakeAmount;
    public bool m_dirty;
    
    public void Update()
    {
        Vector3 lp, ctint;

        // Handheld
        if (m_lastHandheldAmount != handheldAmount) {

            // Offsets are recomputed only on frames where the amount changed, so a constant amount
            // leaves the cached offset unchanged.
            lp = UpdateLocalPositionHandheld(handheldAmount);
            ctint = UpdateCameraTargetInternalHandheld(handheldAmount);
            
            // Both handheld results are halved before being cached.
            m_localPosition = lp / 2;
            m_cameraTargetInternal = ctint / 2;
            
            m_dirty = true;
        }

        // Shake
        if (m_lastShakeAmount != shakeAmount) {
            
            lp = UpdateLocalPositionShake(shakeAmount);
            
            // When both amounts change in the same frame, this shake result replaces the handheld
            // position.
            m_localPosition = lp;
            
            m_dirty = true;
        }

        m_lastHandheldAmount = handheldAmount;
        m_lastShakeAmount = shakeAmount;
        
    }

    /// <summary>
    /// Returns the change needed from the cached position, not the absolute offset. Each noise axis
    /// lies within about ±0.25 × handheldMaxDist × amount.
    /// </summary>
    public Vector3 UpdateLocalPositionHandheld(float amount) {
        float time = Time.time * handheldFrequency;
        return new Vector3(
            (Mathf.PerlinNoise(time, 0) - 0.5f),
            (Mathf.PerlinNoise(0, time) - 0.5f),
            (Mathf.PerlinNoise(time, time) - 0.5f)
        ) * 0.5f * handheldMaxDist * amount - m_localPosition;
    }

    /// <summary>
    /// Scales by handheldRotationRatio where the position version uses amount.
    /// </summary>
    public Vector3 UpdateCameraTargetInternalHandheld(float amount) {
        float time = Time.time * handheldFrequency;
        Vector3 v = new Vector3(
            (Mathf.PerlinNoise(time, 0) - 0.5f),
            (Mathf.PerlinNoise(0, time) - 0.5f),
            (Mathf.PerlinNoise(time, time) - 0.5f)
        ) * 0.5f * handheldMaxDist * handheldRotationRatio;

        return v;
    }
    

    /// <summary>
    /// The noise is negated, so each axis lies roughly between -2 × shakeMaxDist × amount and 0;
    /// shakeMaxDist 0.1 and amount 0.5 give about -0.1 to 0. Like the handheld version, it returns
    /// the change from the cached position.
    /// </summary>
    public Vector3 UpdateLocalPositionShake(float amount) {
        float time = Time.time * shakeFrequency;

        float maxDist = shakeMaxDist * 2;

        return new Vector3(
            (Mathf.PerlinNoise(time, 0) * -1),
            (Mathf.PerlinNoise(0, time) * -1),
            (Mathf.PerlinNoise(time, time) * -1)
        ) * maxDist * amount - m_localPosition;
    }
}
