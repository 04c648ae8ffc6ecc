/*
 * The expeditions overlay: keeps the levels whose expedition status changed, to show them afresh.
 */
using System.Collections.Generic;

public class ExpeditionsOverlay
{
    public static ExpeditionsOverlay Instance = new ExpeditionsOverlay();

    public List<LevelData> changedLevels = new List<LevelData>();

    public void UpdateExpeditionStatus(LevelData level)
    {
        if (!changedLevels.Contains(level))
            changedLevels.Add(level);
    }
}
