/*
 * A played character: its damage side (telefragging, which hits a damageable by teleporting into
 * it) and its update settings.
 */
using System;
using UnityEngine;

public class CharacterBase : MonoBehaviour
{
    [Serializable]
    public class CharacterDamage
    {
        public BaseDamageable telefragTarget;

        public void Telefrag(BaseDamageable target)
        {
            telefragTarget = target;
            target.telefragged = true;
            target.OnTelefragStart();
        }
    }

    [Serializable]
    public class CharacterUpdateSettings
    {
        public float actorTeleportTime = 0.5f;
    }

    public CharacterDamage Damage;
    public CharacterUpdateSettings CharacterUpdate;
}
