/*
 * A zipline rope is drawn from an attach point to a target as a LineRenderer of 30 points, bowed
 * sideways by noise curves. SetZipline switches the model and line on or off. When animated, it
 * runs ZiplineAttachRoutine, which raises _attachAnimationAmount from 0 to 1 while redrawing the
 * rope every frame. After that, Update keeps the attach point aimed at the target and redraws the
 * rope each frame once the amount has reached 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Zipline : MonoBehaviour
{
    public Transform ziplineModel;
    public Transform ziplineRopeAttachPoint;
    public LineRenderer ziplineLine;
    public Vector3 ropeCameraOffset;

    public bool _isActive;
    public Vector3 _ziplineTargetPosition;

    public Vector2 hookShakeValues;
    public const int LINE_POSITION_COUNT = 30;

    public Transform playerZiplineAttachPoint;
    public ParticleSystem ziplineDamageParticles;
    public ParticleSystem ziplineAttachParticles;
    public float ropeNoiseScale;
    public AnimationCurve ropeNoiseCurve;
    public AnimationCurve ropeNoiseCurveOverTime;

    public float attachAnimDuration;
    public float _attachAnimationAmount;
    public Coroutine _ziplineAttachRoutine;

    public bool GetIsActive() {
        if (_isActive == true)
            return true;
        else
            return false;
    }

    public void Start()
    {
        // UpdateRope reads positionCount to decide how many points it writes, so this count fixes
        // the rope resolution.
        ziplineLine.positionCount = LINE_POSITION_COUNT;
    }

    public void Update()
    {
        if (_isActive == true)
        {
            ziplineRopeAttachPoint.LookAt(_ziplineTargetPosition);
            // Until the attach routine has finished, that routine draws the rope instead of
            // Update.
            if (_attachAnimationAmount >= 1) {
                UpdateRope(ropeNoiseScale);
            }
        }
    }
    public void UpdateRope(float noiseAmount) {
        var startPosition = ziplineRopeAttachPoint.position;
        var endPosition = _ziplineTargetPosition;
        var color1 = Color.green;
        var color2 = Color.green;
        color1.a = 1;
        color2.a = 1;

        ziplineLine.startColor = color1;
        ziplineLine.endColor = color2;

        var ps = ziplineDamageParticles.shape;
        ps.rotation = new Vector3(0.0f, 270.0f, 270.0f) + playerZiplineAttachPoint.rotation.eulerAngles;
        ziplineDamageParticles.transform.position = _ziplineTargetPosition;
        var distance = (endPosition - startPosition).magnitude;
        // The bow direction is perpendicular to both the rope and (1,1,1). It scales with the
        // noise amount and with ropeNoiseCurveOverTime at the current attach progress. A rope
        // running parallel to (1,1,1) gets no bow, because the cross product is zero.
        var offset = Vector3.Cross(endPosition - startPosition, Vector3.one).normalized * noiseAmount;
        offset *= ropeNoiseCurveOverTime.Evaluate(_attachAnimationAmount);
        ziplineLine.SetPosition(0, startPosition);
        var numPositions = ziplineLine.positionCount;
        for (var i = 1; i < numPositions - 1; ++i)
        {
            // Interior point i sits at fraction i/30 along the rope. For example, point 15 is
            // halfway. Its sideways offset is weighted by ropeNoiseCurve at that same fraction,
            // while both endpoints stay fixed.
            var lp = Vector3.Lerp(startPosition, endPosition, i / (float)numPositions);
            lp += offset * ropeNoiseCurve.Evaluate(i  / (float)numPositions);
            ziplineLine.SetPosition(i, lp);
        }
        ziplineLine.SetPosition(numPositions - 1, endPosition);
    }

    public void SetZipline(bool active, bool animate, Vector3 targetPosition, Vector3 orientation)
    {
        // A repeated request for the current state does nothing, so the target and orientation are
        // not updated.
        if (_isActive == active)
            return;

        ziplineModel.gameObject.SetActive(active);
        ziplineLine.enabled = (active);
        _isActive = active;
        _ziplineTargetPosition = targetPosition;
        ziplineModel.position = targetPosition;
        ziplineModel.rotation = Quaternion.LookRotation(orientation, Vector3.up);

        if (animate == true) {
            ziplineAttachParticles.transform.position = _ziplineTargetPosition;
            ziplineAttachParticles.transform.rotation = Quaternion.LookRotation(_ziplineTargetPosition - ziplineRopeAttachPoint.position, Vector3.up);
            ziplineAttachParticles.Play();
            _ziplineAttachRoutine = StartCoroutine(ZiplineAttachRoutine());
        } else {
            // Without animation, the rope counts as fully attached at once, so Update draws it
            // from the next frame.
            _attachAnimationAmount = 1;
        }

        if (active == true) {
            PlayOneShotSFX(SFX_ZIPLINE_IMPACT, _ziplineTargetPosition);
            PlayOneShotSFX(SFX_GRAPPLE_MARKER, _ziplineTargetPosition);
        } else {

            // When the zipline is switched off, any running attach routine is stopped.
            // _attachAnimationAmount keeps the value it had reached until the next activation sets
            // it again.
            if (_ziplineAttachRoutine != null) {
                StopCoroutine(_ziplineAttachRoutine);
                _ziplineAttachRoutine = null;
            }
        }
    }

    public IEnumerator ZiplineAttachRoutine() {
        _attachAnimationAmount = 0.0f;
        var animElapsed = 0.0f;
        // The amount is recorded before each yield, so the last pass inside the loop leaves it
        // just below 1. It is set to exactly 1 after the loop ends.
        while (animElapsed <= attachAnimDuration) {
            UpdateRope(ropeNoiseScale);
            _attachAnimationAmount = animElapsed/attachAnimDuration;
            yield return null;
            animElapsed += Time.deltaTime;
        }
        _attachAnimationAmount = 1.0f;
    }

    public void OnBreak()
    {
        transform.parent = null;
    }
}
