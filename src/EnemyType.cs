/*
 * Marks an enemy's root for targeting: its humanoid body's true centre, and the damageable that
 * takes hits for each body part.
 */
using System;
using UnityEngine;

public class EnemyType : MonoBehaviour
{
    [Serializable]
    public class Humanoid
    {
        public Transform trueCenter;
    }

    public Humanoid human;
    public BaseDamageable damageable;

    public BaseDamageable GetDamageableForBodyPart(Player.BodyPartAlt bodyPart)
    {
        if (damageable == null)
            damageable = GetComponentInChildren<BaseDamageable>();
        return damageable;
    }
}
