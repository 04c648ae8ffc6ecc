/*
 * Frame time for UI animation, clamped so that a long frame does not make animations jump.
 */
using UnityEngine;

public static class TorvaBexTime
{
	public const float MAX_DELTA_TIME = 0.1f;

	public static float deltaTimeClamped => Mathf.Min(Time.unscaledDeltaTime, MAX_DELTA_TIME);
}
