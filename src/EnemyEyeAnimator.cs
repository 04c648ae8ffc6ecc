/*
 * Turns an eye toward the player model in LateUpdate, after other movement for the frame. With
 * tracking on, it smoothly follows the player and adds a drifting roll. Otherwise, inside a set
 * distance it aims between the player and its starting forward. Beyond that distance it sways
 * around its starting rotation. Nothing runs until a StageManager exists.
 */
using UnityEngine;

public class EnemyEyeAnimator : MonoBehaviour
{
	//Eye Rot
	public Vector3 eyeRotateOffset, eyeRotateConstraints;
	public Vector2 eyeDriftValues;
	public float _eyeDriftSeed;

	public bool trackPlayer;
	public bool Active;

	//Animations
	public Vector3 startForward, startRotation;

	[SerializeField]
	public float _animationTargetDistanceSquared;

	//Eye Stuff
	public Quaternion lastEyeRot, targetEyeRot;

	public Vector3 lookPos;
	public Vector3 newRot;

	public void Start()
	{
		// Start records the starting rotation and forward that the close-range and sway modes
		// blend back toward.
		startRotation = transform.localRotation.eulerAngles;
		startForward = transform.forward;
	}

	public void LateUpdate()
	{
		if (StageManager.instance == null)
		{
			return;
		}

		if (trackPlayer)
		{
			//Looking at player
			lookPos = (StageManager.instance.playerModel.transform.position - transform.parent.parent.transform.position).normalized;

			// The aim comes from the grandparent's position, not the eye's own. The up vector is
			// the previous frame's forward.
			targetEyeRot = Quaternion.LookRotation(lookPos, lastEyeRot * Vector3.forward);

			//Slowly change rotation of the eye (and do other stuff)
			transform.rotation = UtilityMath.SmoothDamp(lastEyeRot, targetEyeRot, 2f);

			// Stored so the next frame smooths from this result rather than from the drifted pose
			// set below.
			lastEyeRot = transform.rotation;

			var forward = transform.forward;
			forward += Vector3.forward * eyeDriftValues.x;

			// Rolls the forward around world Z by eyeDriftValues.y degrees per second of fixed
			// time.
			forward = Quaternion.AngleAxis(eyeDriftValues.y * Time.fixedTime, Vector3.forward) * forward;

			transform.LookAt(transform.position + forward);

			return;
		}

		Vector3 lookPos2 = StageManager.instance.playerModel.transform.position - transform.position;
		var dist = lookPos2.sqrMagnitude;

		if (dist < _animationTargetDistanceSquared)
		{
			// The blend weight grows with squared distance. With a limit of 100 and a squared
			// distance of 25, the eye aims a quarter of the way from the player toward
			// startForward.
			var irisAnimationLocalPosition = Vector3.Lerp(lookPos2, startForward, dist / _animationTargetDistanceSquared);
			irisAnimationLocalPosition = Quaternion.AngleAxis(Time.fixedTime * eyeDriftValues.y, Vector3.forward) * irisAnimationLocalPosition;

			transform.LookAt(transform.position + irisAnimationLocalPosition);
			return;
		}

		newRot = Vector3.zero;
		// Yaw swings between startRotation.z and its negative through UtilityMath.Sine, scaled by
		// eyeRotateConstraints.y. Roll keeps the starting z.
		newRot.y = UtilityMath.Sine(startRotation.z, -startRotation.z, 3) * eyeRotateConstraints.y;
		newRot.z = startRotation.z;
		newRot += eyeRotateOffset;

		transform.localRotation = Quaternion.Euler(newRot);
	}
}
