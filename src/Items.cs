/*
 * The items the player can own.
 */
public enum Items
{
    None,
    Boots,
}
