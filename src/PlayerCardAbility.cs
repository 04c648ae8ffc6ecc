/*
 * The HUD ability a card grants, each with its own icon.
 */
public enum PlayerCardAbility
{
    NONE,
    THROW_PILL,
    SHIELD_BURST,
    BERSERK_MODE
}
