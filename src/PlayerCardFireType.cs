/*
 * Whether a card's weapon fires once per press or keeps firing while held.
 */
public enum PlayerCardFireType
{
    SEMI_AUTOMATIC,
    AUTOMATIC
}
