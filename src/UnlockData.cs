/*
 * Unlock conditions: a level is unlocked once the save marks its path unlocked; the boss rush
 * once hard mode has been beaten.
 */
public static class UnlockData
{
    public static ContextCondition ContextLevel(string levelPath)
    {
        return new ContextCondition(() => SaveLoadController.Context().GetBool("unlocked." + levelPath, false).value);
    }

    public static ContextCondition ContextBossRush()
    {
        return new ContextCondition(() => PlayerProgressController.Context().GetInt(PlayerProgressController.beatHardModeENUM) == 1);
    }
}
