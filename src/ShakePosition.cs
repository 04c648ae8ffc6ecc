/*
 * Shakes a UI element around _initialPosition by writing its anchoredPosition each frame. The new
 * position is a Perlin-noise offset from Utils.GetShakeOffsetPosition, scaled by shakeMagnitude,
 * plus a sine wave along a chosen local or world axis. Start picks a per-object value in [-1, 1],
 * or the manual seed, that seeds the noise and multiplies the sine, so a value of 0 removes the
 * sine term.
 */
using UnityEngine;

public class ShakePosition : MonoBehaviour {

    public enum Direction {
        LocalX,
        LocalY,
        LocalZ,
        WorldX,
        WorldY,
        WorldZ
    }

	public float shakeMagnitude = 0.25f;
	public float shakeFrequency = Mathf.PI;

	public Vector3 _initialPosition;

	public float _hash = 0f;

    public float sineMagnitude;
    public float sineFrequency;
    public Direction sineDirection;

    public bool useManualSeed = false;
    [Range(-1,1)]
    public float manualSeed;


    public RectTransform _rectTransform;
    public bool _checkedForRectTransform = false;
    /// <summary>
    /// Caches the lookup, including a null result, so a missing RectTransform is searched for only
    /// once.
    /// </summary>
    public RectTransform _RectTransform
    {
        get
        {
            if (_checkedForRectTransform)
                return _rectTransform;

            _rectTransform = GetComponent<RectTransform>();
            _checkedForRectTransform = true;
            return _rectTransform;
        }
    }

    [SerializeField]
    public float _animationTargetDistanceSquared = 100000000.0f;


    public void Start()
    {
        if (useManualSeed)
            _hash = manualSeed;
        else
            _hash = (Random.value * 2) - 1;
    }

    public void Update()
    {
        if(_initialPosition != (Vector3)_RectTransform.anchoredPosition)
        {
            // The stored squared distance changes only when the positions differ, so an exact
            // match keeps the previous value, which starts at 1e8. The test below compares it with
            // 0.00001 squared, which is a distance of 0.00001.
            _animationTargetDistanceSquared = (_initialPosition - (Vector3)_RectTransform.anchoredPosition).sqrMagnitude;
        }

        if (_animationTargetDistanceSquared < 0.00001f * 0.00001f)
        {
            _RectTransform.anchoredPosition = Utils.GetShakeOffsetPosition(_initialPosition, shakeMagnitude, shakeFrequency, 1.0f, _hash) + (GetSineDirection() * Utils.GetSineValue(sineFrequency, false, sineMagnitude, _hash));
        }
    }

    public Vector3 GetSineDirection()
    {
        switch(sineDirection)
        {
            case Direction.LocalX:
                return transform.right;

            case Direction.LocalY:
                return transform.up;

            case Direction.LocalZ:
                return transform.forward;

            case Direction.WorldX:
                return Vector3.right;

            case Direction.WorldY:
                return Vector3.up;

            case Direction.WorldZ:
                return Vector3.forward;
                
        }

        return Vector3.forward;
    }

    public void OnDrawGizmos()
    {
        Utils.DrawArrowRay(transform.position, GetSineDirection(), 1f);

    }
}
