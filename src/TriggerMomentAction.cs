/*
 * A damageable that sets off a moment when hit.
 */
public class TriggerMomentAction : BaseDamageable
{
}
