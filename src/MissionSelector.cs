/*
 * The mission selector's contract with the content it lists: the provider refreshes which missions
 * are unlocked.
 */
public static class MissionSelector
{
    public interface IContentProvider
    {
        void UpdateLockStateWithCooldownTimers();
    }
}
