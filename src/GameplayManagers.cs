/*
 * Keeps the list of every live damageable (registered on enable, removed on disable), has the
 * update manager drive their OnUpdate (and the fixed step of those that have one) while registered, and spawns the card pickups that
 * damageables drop.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DarkMatter
{
    public static class GameplayManagers
    {
        public static readonly List<BaseDamageable> Damageables = new List<BaseDamageable>();

        public static void RegisterBaseDamageable(BaseDamageable damageable)
        {
            if (!Damageables.Contains(damageable))
            {
                Damageables.Add(damageable);
                if (UpdateManager.Instance != null)
                {
                    UpdateManager.SubscribeToUpdate(damageable);
                    if (damageable is IManagedFixedUpdateBehaviour fixedStep)
                    {
                        UpdateManager.SubscribeToFixedUpdate(fixedStep);
                    }
                }
            }
        }

        public static void UnregisterBaseDamageable(BaseDamageable damageable)
        {
            if (Damageables.Remove(damageable) && UpdateManager.Instance != null)
            {
                UpdateManager.UnsubscribeFromUpdate(damageable);
                if (damageable is IManagedFixedUpdateBehaviour fixedStep)
                {
                    UpdateManager.UnsubscribeFromFixedUpdate(fixedStep);
                }
            }
        }

        /// <summary>Creates a pickup holding the card at the position; physical pickups get a Rigidbody.</summary>
        public static CardPickup SpawnCardPickup(PlayerCardData card, Vector3 position, bool physical)
        {
            var go = new GameObject("CardPickup");
            go.transform.position = position;
            var pickup = go.AddComponent<CardPickup>();
            pickup.defaultCard = card;
            pickup._currentCard = card;
            pickup._isPhysical = physical;
            pickup._collider = go.AddComponent<CapsuleCollider>(); // the pickup's trigger, as on its prefab
            pickup._collider.isTrigger = true;
            if (physical)
            {
                pickup._rigidbody = go.AddComponent<Rigidbody>();
            }
            return pickup;
        }
    }
}
