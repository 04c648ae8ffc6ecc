/*
 * How whole an enemy is: unharmed, stripped of its weapon, or dead.
 */
public enum HealthState
{
    Healthy,
    Disarmed,
    Dead,
}
