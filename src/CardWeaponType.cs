/*
 * How a card's weapon reaches its target, as the HUD shows its ammo.
 */
public enum CardWeaponType
{
    NONE,
    HITSCAN,
    PROJECTILE,
    BEAM
}
