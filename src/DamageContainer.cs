/*
 * A melee or particle hit handed to IDamagable.OnDamage: where it came from, how hard it pushes
 * and which crystal drop it carries.
 */
using UnityEngine;

public struct DamageContainer
{
    public Vector3 origin;
    public Vector3 spawnPosition;
    public int damage;
    public float knockbackForce;
    public float kickupForce;
    public PlayerCardData crystalDropData;
    public int crystalDataMemoryID;
}
