/*
 * The kinds of collectible found in levels; COUNT is their number.
 */
public enum CollectibleType
{
    CandyBag,
    ActionFigure,
    CacheDrive,
    COUNT,
}
