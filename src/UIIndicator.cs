/*
 * Fades a material-driven marker in and out through a spring and scales it by the player's
 * distance to a target point or transform. Setup must run first, from OnSpawn or lazily from
 * SetVisible; until then Update does nothing. Each frame the spring value feeds both shader
 * properties, then the holder's scale is recomputed from its starting scale.
 */
using UnityEngine;

public class UIIndicator : MonoBehaviour
{
    public GameObject indicatorHolder;
    public Renderer indicatorRenderer;
    public Material _indicatorMat;

    public string matVisibleID = "_Visibility";
    public string matAmountID = "_Amount";
    public int _matVisibleID;
    public int _matAmountID;

    public SpringFloat _visibilitySpring;
    public bool _isVisible;

    public Vector2 UIScaleBounds = new Vector2 (.8f, 1.3f);
    public Vector2 UIScaleBoundsDistance = new Vector2 (4f, 12f);
    public TorvaBexEasing.EaseType UIScaleBoundsEase = TorvaBexEasing.EaseType.OutQuint;

    public Vector3 _targetPosition;
    public Transform _targetTransform;

    public Vector3 _uiStartScale;

    public bool _setup;

    public void Setup () 
    {
        _visibilitySpring = new SpringFloat (0, 30f, 1f);

        // Reading material gives this renderer its own material instance, so the property writes
        // below affect only this marker.
        _indicatorMat = indicatorRenderer.material;

        _matVisibleID = Shader.PropertyToID (matVisibleID);
        _matAmountID = Shader.PropertyToID (matAmountID);

        _uiStartScale = indicatorHolder.transform.localScale;


        _setup = true;
    }

    public void Update () {

        if (!_setup) {return;}

        _visibilitySpring.Update ();
        SetMatVisibility (_visibilitySpring.value);
        // Both properties get the same spring value, so visibility and amount move together.
        SetMatAmount (_visibilitySpring.value);


        // The fade above still runs when there is no player; only the distance scaling is skipped.
        if (GameManager.Instance == null) {return;}
        if (GameManager.Instance.player == null) {return;}


        #region Scale Indicator

        var referencePosition = _targetPosition;
        // A set target transform overrides the fixed target position.
        if (_targetTransform) {
            referencePosition = _targetTransform.position;
        }

        var distanceToPlayer = Vector3.Distance (GameManager.Instance.player.transform.position, referencePosition);
        // With the defaults, a distance of 8 gives 0.5, which the ease reshapes before it is
        // mapped into 0.8 to 1.3; InverseLerp clamps, so distances under 4 or beyond 12 give the
        // end scales.
        var scaleFactor = Mathf.InverseLerp (UIScaleBoundsDistance.x, UIScaleBoundsDistance.y, distanceToPlayer);
        scaleFactor = TorvaBexEasing.Ease (scaleFactor, UIScaleBoundsEase);
        scaleFactor = Mathf.Lerp (UIScaleBounds.x, UIScaleBounds.y, scaleFactor);

        indicatorHolder.transform.localScale = _uiStartScale * scaleFactor;

        #endregion


    }

    public void OnSpawn () 
    {
        Setup ();
    }

    public void OnDespawn () {}

    public void SetVisible (bool visible, bool animate) 
    {
        if (!_setup) {Setup ();}


        _isVisible = visible;

        if (animate) {
            if (visible) {
                _visibilitySpring.SetTarget (1);
            } else {
                _visibilitySpring.SetTarget (0);
            }

        }else{
            // Forcing the value and also setting the target makes the change instant and keeps the
            // spring from moving back toward an older target.
            if (visible) {
                _visibilitySpring.Force (1);
                _visibilitySpring.SetTarget (1);
            }else{
                _visibilitySpring.Force (0);
                _visibilitySpring.SetTarget (0);
            }


        }

    }

    public void SetTargetPosition (Vector3 newTarget) 
    {
        _targetPosition = newTarget;
    }

    public void SetTargetTransform (Transform newTransform) 
    {
        _targetTransform = newTransform;
    }


    public void SetMatVisibility (float t) {
        _indicatorMat.SetFloat (_matVisibleID, t);
    }
    public void SetMatAmount (float t) {
        _indicatorMat.SetFloat (_matAmountID, t);
    }

    public bool GetIsCurrentlyVisible ()
    {
        return _isVisible;
    }
}
