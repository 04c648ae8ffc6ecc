/*
 * Offsets this object from its start position by how fast two source transforms rotate, smoothed
 * through a spring.
 */
using UnityEngine;

public class UISway : MonoBehaviour
{
    public float swayScaleX = 1 / 50f;
    public float swayScaleY = 1 / 50f;
    public float globalSwayScale = 1f;

    public Transform rotationSourceX;
    public float _lastRotationX;


    public Transform rotationSourceY;
    public float _lastRotationY;

    public Vector3 _startPos;

    public SpringVector3 movementSpring = new SpringVector3 (
        Vector3.zero, // Current
        15f, // Speed
        .6f // Damping
    );

    // Start is called before the first frame update
    public void Start()
    {
        _lastRotationX = rotationSourceX ? rotationSourceX.localEulerAngles.z : 0;
        _lastRotationY = rotationSourceY ? rotationSourceY.localEulerAngles.x : 0;

        _startPos = transform.localPosition;
        // Forcing the spring to the start position keeps it from springing in from the origin on
        // the first frame.
        movementSpring.Force (_startPos);

    }

    // Update is called once per frame
    public void Update()
    {
        if (!rotationSourceX && !rotationSourceY) {return;}

        var dt = Time.deltaTime;

        float _rotationX = 0;
        float _rotationY = 0;

        if (rotationSourceX) {
            // The z rotation of rotationSourceX drives the vertical offset, and the x rotation of
            // rotationSourceY below drives the horizontal one.
            _rotationY = Mathf.DeltaAngle (rotationSourceX.localEulerAngles.z, _lastRotationX) * dt;
            _lastRotationX = rotationSourceX.localEulerAngles.z;
        }

        if (rotationSourceY) {
            // Example: x going from 10 to 12 degrees in a 0.016 second frame gives -0.032, scaled
            // by 1/50 to an offset of -0.00064.
            _rotationX = Mathf.DeltaAngle (rotationSourceY.localEulerAngles.x, _lastRotationY) * dt;
            _lastRotationY = rotationSourceY.localEulerAngles.x;
        }


        var swayTargetX = _rotationX * swayScaleY * globalSwayScale;
        var swayTargetY = _rotationY * swayScaleX * globalSwayScale;

        // The rest position is the start position, so with no rotation the spring pulls the object
        // back there.
        var targetPos = _startPos + new Vector3 (swayTargetX, swayTargetY, 0);
        movementSpring.SetTarget (targetPos);
        movementSpring.Update ();

        transform.localPosition = movementSpring.value;

    }
}
