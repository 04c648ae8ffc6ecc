/*
 * Runs in edit mode as well as play, and passes the main camera to Change every frame and on every
 * render. Awake stores the starting scale. It also stores the horizontal screen-space distance
 * between this object and a point one unit in front of the camera.
 */
using UnityEngine;
 
[ExecuteInEditMode]
public partial class AxKUIAnchor : MonoBehaviour {
 
	public Position anchorPosition;
	public Space depthSpace = Space.Relative;
	public float depth=0;
	public Vector3 anchorPos;
	public bool debug;
 
	public Vector3 m_defaultScale;
    public Camera cam;
	public float maxScreenSpaceDistanceFromCenterX;

	
	public void Awake ()
	{
		m_defaultScale = transform.localScale;
		cam=Camera.main;
		if (cam == null)
			return;
		Vector3 center = cam.transform.position + cam.transform.forward;
		
		Vector3 centerSS = cam.WorldToScreenPoint(center);
		Vector3 offsetPosition = cam.WorldToScreenPoint(transform.position);
		
		float distanceFromCenterX = Mathf.Abs(offsetPosition.x-centerSS.x);
		
		maxScreenSpaceDistanceFromCenterX =distanceFromCenterX;
	}
	public void SetAnchorPosition (Position newPos)
	{
		anchorPosition = newPos;
		// Applies the new anchor at once instead of waiting for the next frame.
		Update();
	}
		
	public void Update ()
	{
        if (cam == null)
            cam = Camera.main;

        Change(cam);
	}

	
	public void OnRenderObject()
    {
		Update();
	}


	public enum Position
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		BottomLeft,
		BottomCenter,
		BottomRight,
	}

	public enum Space
	{
		Relative,
		Absolute,
	}
}
