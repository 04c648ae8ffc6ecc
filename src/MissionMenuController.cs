/*
 * The mission menu's UI: announces an archive level replayed from the mission list.
 */
using System;

public class MissionMenuController : UIController
{
    public int announcedArchiveIndex = -1;

    public void AnnounceArchiveLevel(int levelIndex, Action onDone)
    {
        announcedArchiveIndex = levelIndex;
        announcedLevel = levelIndex >= 0 ? System.Linq.Enumerable.ElementAtOrDefault(GameData.AllLevels(), levelIndex) : null;
        onDone?.Invoke();
    }
}
