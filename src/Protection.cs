/*
 * What a hit's target is shielded against; a Damage with _protectionVulnerable set goes through
 * its protection.
 */
public enum Protection
{
    none,
    projectile,
    explosion,
    all,
}
