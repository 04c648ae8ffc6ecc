/*
 * Post-processing of the main camera: holds the profiles the loading screen applies, blurs the
 * view (at once or eased over a short time) through the blur volume's weight, and turns the
 * tape-tracking overlay on or off.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;

public class PostProcessController : MonoBehaviour
{
    public static PostProcessController Instance;
    public static bool TrackingOverlayOn;

    public PostProcessProfile postProcessProfile;
    public VolumeProfile postProcessProfileNew;
    public Volume _blurVolume;
    public GameObject _trackingOverlay;
    public float _blurTime = 0.3f;
    Coroutine _blur;

    public void Awake()
    {
        Instance = this;
    }

    public static void SetTrackingOverlayState(bool on)
    {
        TrackingOverlayOn = on;
        if (Instance != null && Instance._trackingOverlay != null)
            Instance._trackingOverlay.SetActive(on);
    }

    // Sets the blur amount (0 to 1); eased over the blur time, or at once.
    public void ApplyBlur(float amount, bool eased)
    {
        if (_blurVolume == null)
            return;
        if (_blur != null)
            StopCoroutine(_blur);
        if (eased)
            _blur = StartCoroutine(Blur(amount));
        else
            _blurVolume.weight = amount;
    }

    IEnumerator Blur(float target)
    {
        float start = _blurVolume.weight;
        for (float t = 0f; t < _blurTime; t += Time.unscaledDeltaTime)
        {
            _blurVolume.weight = Mathf.Lerp(start, target, t / _blurTime);
            yield return null;
        }
        _blurVolume.weight = target;
        _blur = null;
    }
}
