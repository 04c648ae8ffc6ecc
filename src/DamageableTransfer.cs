/*
 * A damageable carrying a reference to another damageable in transferTarget.
 */
using UnityEngine;

public class DamageableTransfer : BaseDamageable
{
    public BaseDamageable transferTarget;
}
