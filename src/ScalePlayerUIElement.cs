/*
 * Player UI element that keeps its size relative to the screen: ScaleUI scales it by the screen
 * height over the height it was laid out for.
 */
using UnityEngine;

public class ScalePlayerUIElement : MonoBehaviour
{
	public float referenceHeight = 1080f;

	public void ScaleUI()
	{
		transform.localScale = Vector3.one * (Screen.height / referenceHeight);
	}
}
