/*
 * The medals a level can end with, from none to the best (ace plus).
 */
public enum LevelEndMedalThresholds
{
    None,
    Bronze,
    Silver,
    Gold,
    Ace,
    AcePlus,
}
