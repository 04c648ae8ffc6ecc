/*
 * Names the weapon card types by index, as the player's weapon unlocks count them.
 */
public class CardWeaponManager
{
    public enum CardType
    {
        LaserBullet,
        MovementCard
    }
}
