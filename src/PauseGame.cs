/*
 * Tells listeners when the game is paused and unpaused: SetPaused raises OnPauseGame or
 * OnUnpauseGame.
 */
using System;

public static class PauseGame
{
	public static event Action OnPauseGame;

	public static event Action OnUnpauseGame;

	public static void SetPaused(bool paused)
	{
		if (paused) OnPauseGame?.Invoke();
		else OnUnpauseGame?.Invoke();
	}
}
