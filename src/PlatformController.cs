/*
 * Axis conventions of the level's platforms: AXIS_UP is the index of the up component of a position.
 */
public static class PlatformController
{
    public const int AXIS_UP = 1;
}
