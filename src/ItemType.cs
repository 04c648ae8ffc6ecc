/*
 * The kinds of item the player can own, buy or be shown.
 */
public enum ItemType
{
    ItemData,
    PlayerCard,
    Card,
    Character,
    AnimatorOverride,
    Food,
    LevelUnlock,
    Cutscene,
    InsightBall,
    InsightBallEmpty,
    InsightBallLarge,
}
