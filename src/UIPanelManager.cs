/*
 * Knows the scale factor of the UI canvas, for placing elements in canvas units.
 */
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
	public static UIPanelManager instance;

	public Canvas canvas;

	public float AssumedCanvasScaleFactor => canvas != null ? canvas.scaleFactor : 1f;

	private void Awake()
	{
		instance = this;
	}
}
