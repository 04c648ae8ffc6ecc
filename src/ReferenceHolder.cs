/*
 * Holds the player's abilities by kind, so projectiles and enemies can read their settings.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ReferenceHolder
{
    public enum Ability
    {
        ShieldAttack,
    }

    public static readonly Dictionary<Ability, MonoBehaviour> _abilities = new Dictionary<Ability, MonoBehaviour>();

    public static void Register(Ability ability, MonoBehaviour behaviour)
    {
        _abilities[ability] = behaviour;
    }

    public static MonoBehaviour GetAbility(Ability ability)
    {
        return _abilities.TryGetValue(ability, out var behaviour) ? behaviour : null;
    }
}
