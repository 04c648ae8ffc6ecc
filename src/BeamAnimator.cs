/*
 * Inspector settings for a beam's visuals: its middle rings, a line renderer, a holder object,
 * endpoint drift speed and distance, and a ring scale range.
 */
using UnityEngine;



public class BeamAnimator : MonoBehaviour

{

	public Transform[] middleRings;


	public LineRenderer lineRenderer;


	public GameObject beamHolder;


	public float endpointDriftSpeed;


	public float endpointDriftDistance;


	public Vector2 ringScaleRange;
}
