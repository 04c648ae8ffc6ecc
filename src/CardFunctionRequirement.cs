/*
 * Special values of a card's requirements: a clip size of LIMITLESS means the card never runs out.
 */
public static class CardFunctionRequirement
{
    public const int LIMITLESS = -1;
}
