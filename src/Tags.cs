/*
 * The object tags the combat code compares against.
 */
public static class Tags
{
    public const string Player = "Player";
    public const string Damageable = "Damageable";
}
