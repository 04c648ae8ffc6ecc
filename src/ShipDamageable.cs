/*
 * The player's ship as a damageable: enemies bump into it and its projectiles scatter from it.
 */
public class ShipDamageable : BaseDamageable
{
    public const float SCATTER_NONE = 0f;
}
