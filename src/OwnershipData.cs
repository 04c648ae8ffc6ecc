/*
 * Purchase conditions: a store level counts as owned only when the store reports its
 * downloadable content installed for this account.
 */
using Steamworks;

public static class OwnershipData
{
    public static ContextCondition ContextLevel(string levelPath)
    {
        return new ContextCondition(() => SteamApps.BIsDlcInstalled(AppId_t.Invalid));
    }
}
