/*
 * Settings the UI and spawners look up by name.
 */
public static class UISettings
{
    /// <summary>The encounter data type key of an enemy kind.</summary>
    public static string GetEnemyEncounterDataType(string enemyName) => enemyName;
}
