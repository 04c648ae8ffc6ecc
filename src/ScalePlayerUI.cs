/*
 * Checks the screen size each frame. Whenever the width or height differs from the stored values,
 * it stores the new size and calls ScaleUI on every ScalePlayerUIElement in the scene.
 */
using System.Runtime.CompilerServices;
using ClockStone;
using UnityEngine;

public class ScalePlayerUI : MonoBehaviour
{
	public int screenX;
	public int screenY;
	public Camera cam;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
		if (screenX != Screen.width || screenY != Screen.height)
		{
			screenX = Screen.width;
			screenY = Screen.height;

			foreach (ScalePlayerUIElement element in FindObjectsOfType<ScalePlayerUIElement>())
			{
				element.ScaleUI();
			}
		}
	}
}
