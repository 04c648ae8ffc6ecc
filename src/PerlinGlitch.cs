/*
 * Glitch that shakes a UI element sideways with Perlin noise: xOffset is the size of the shake
 * (0 rests the element at its place), which the level rush screen eases to slide buttons in and out.
 */
using UnityEngine;

public class PerlinGlitch : MonoBehaviour
{
    public float xOffset;
    public float frequency = 8f;
    Vector3 _restPosition;
    bool _rested;

    public void Update()
    {
        if (!_rested)
        {
            _restPosition = transform.localPosition;
            _rested = true;
        }
        float noise = Mathf.PerlinNoise(Time.unscaledTime * frequency, 0f) * 2f - 1f;
        transform.localPosition = _restPosition + new Vector3(xOffset * noise, 0f, 0f);
    }
}
