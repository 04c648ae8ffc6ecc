/*
 * Game-wide events and event names. GameLoaded raises OnGameLoaded each time a game has been
 * loaded, and OnGameLoadedInitially only the first time; the names are what event listeners are
 * notified with.
 */
using System;

public static class GameEvents
{
	public const string ENEMY_SPAWNED_IN_NEW_LEVEL_SECTION = "ENEMY_SPAWNED_IN_NEW_LEVEL_SECTION";

	public static event Action OnGameLoadedInitially;

	public static event Action OnGameLoaded;

	public static bool _loadedOnce;

	public static void GameLoaded()
	{
		if (!_loadedOnce)
		{
			_loadedOnce = true;
			OnGameLoadedInitially?.Invoke();
		}
		OnGameLoaded?.Invoke();
	}
}
