/*
 * The rest of UIPressedColorHandler: after a submit, the pressed color stays on the image for the
 * button's fade duration (in real time, so it also ends in paused menus) and then goes back to white.
 */
using System.Collections;
using UnityEngine;

public partial class UIPressedColorHandler
{
	public IEnumerator OnPressedColorTimer(float duration)
	{
		yield return new WaitForSecondsRealtime(duration);
		_imageReference.color = Color.white;
	}
}
