/*
 * The gameplay camera rig: one live instance, which screen shakes move about its resting place
 * until they die out.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public enum ShakeType
    {
        SizeEffect
    }

    public static CameraController Instance;

    public float shakeDecay = 4f;
    public float _shake;
    public Vector3 _shakeOffset;

    private void Awake()
    {
        Instance = this;
    }

    // Starts a shake of the given strength; with falloff it eases out, otherwise it stops at once when done.
    public void TriggerShake(ShakeType type, float strength, bool falloff)
    {
        _shake = Mathf.Max(_shake, strength);
        shakeDecay = falloff ? 4f : 8f;
    }

    private void LateUpdate()
    {
        transform.localPosition -= _shakeOffset;
        _shakeOffset = _shake > 0f ? Random.insideUnitSphere * (_shake * 0.1f) : Vector3.zero;
        transform.localPosition += _shakeOffset;
        _shake = Mathf.Max(0f, _shake - shakeDecay * Time.deltaTime);
    }
}
