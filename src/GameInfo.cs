/*
 * Game-wide rules and look-ups: whether the player can die, and the damageable for an enemy's body
 * part.
 */
public static class GameInfo
{
    public static bool CanPlayerDie = true;

    public static BaseDamageable GetDamageable(EnemyType agent, Player.BodyPartAlt bodyPart)
    {
        return agent != null ? agent.GetDamageableForBodyPart(bodyPart) : null;
    }
}
