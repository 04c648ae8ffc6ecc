/*
 * Skeleton collectibles the player can hold (shown as trophies).
 */
public enum Skeleton
{
    Notebook,
}
