/*
 * Scrolls a RawImage's texture sideways by moving the uvRect origin one unit per second, keeping
 * offset.y and the rect size; OnValidate applies the offset in the editor so edits show at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRawImage : MonoBehaviour {

    public Vector2 offset;
    public RawImage _rawImage;

    public bool useScaledTime = true;

    public const float LOOP_DISTANCE = 1.0f;

	// Use this for initialization
	public void Start () {
        if(!_rawImage)
            _rawImage = GetComponent<RawImage>();
	}
	
	// Update is called once per frame
	public void Update () {

        float dTime = useScaledTime ? Time.deltaTime : Time.unscaledDeltaTime;
        offset.x += dTime;

        // A repeating texture looks the same at offsets 0 and 1, so resetting at LOOP_DISTANCE
        // keeps the value small; any overshoot past 1 is dropped.
        if (offset.x >= LOOP_DISTANCE) {
            offset.x = 0f;
        }

        _rawImage.uvRect = new Rect(new Vector2(offset.x, offset.y), _rawImage.uvRect.size);
        
    }

    public void OnValidate()
    {
        _rawImage = GetComponent<RawImage>();
        _rawImage.uvRect = new Rect(new Vector2(offset.x, offset.y), _rawImage.uvRect.size);
    }
}
