/*
 * A change of status that happened to a world object: damage taken (amount and direction) or a
 * telefrag (its offset).
 */
using System;
using UnityEngine;

public class StatusChange
{
    [Serializable]
    public class DamageChange
    {
        public int value;
        public Vector3 position;
    }

    [Serializable]
    public class TelefragChange
    {
        public Vector3 position;
    }

    public DamageChange damage;
    public TelefragChange telefrag;
}
