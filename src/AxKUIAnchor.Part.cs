/*
 * Places the object at its anchor on the camera's view: one of nine screen positions (corners,
 * edge centres, centre) moved by anchorPos in viewport units, at the given depth in front of the
 * camera (measured from the near clip plane when relative).
 */
using UnityEngine;

public partial class AxKUIAnchor
{
	public void Change (Camera camera)
	{
		if (camera == null)
			return;
		int column = (int)anchorPosition % 3;
		int row = (int)anchorPosition / 3;
		float distance = depthSpace == Space.Relative ? camera.nearClipPlane + depth : depth;
		Vector3 viewport = new Vector3(column * 0.5f, 1f - row * 0.5f, distance) + anchorPos;
		transform.position = camera.ViewportToWorldPoint(viewport);
		if (debug)
			Debug.Log(name + " anchored at " + transform.position);
	}
}
