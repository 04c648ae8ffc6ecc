/*
 * The kinds of card the card UI tells apart.
 */
public enum PlayerCardType
{
    Template,
    Weapon,
    Ability,
    Health
}
