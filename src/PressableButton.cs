/*
 * Arrow button of an options selector: ForceButtonVisual shows it pressed (scaled down) for a
 * moment, as when the player cycles the value with the pad instead of clicking it.
 */
using UnityEngine;

public class PressableButton : MonoBehaviour
{
	public float pressedScale = 0.9f;
	public float pressedTime = 0.1f;
	float _pressedTimer;

	public void ForceButtonVisual()
	{
		_pressedTimer = pressedTime;
		transform.localScale = Vector3.one * pressedScale;
	}

	public void Update()
	{
		if (_pressedTimer <= 0f)
			return;
		_pressedTimer -= Time.unscaledDeltaTime;
		if (_pressedTimer <= 0f)
			transform.localScale = Vector3.one;
	}
}
