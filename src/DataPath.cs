/*
 * Resource folders the dialogue loads its art from.
 */
public static class DataPath
{
    public const string PATH_STANDING_SPRITE = "Actors/Standing";
}
