/*
 * The medals a level awards, worst to best.
 */
public enum Medals
{
    None,
    Bronze,
    Silver,
    Gold,
    Ace,
}
