/*
 * Time effects on gameplay: the current speed boost (0 = none) that speeds up rolling enemies.
 */
public static class TimeEffectsManager
{
    public static float SpeedBoost;
}
