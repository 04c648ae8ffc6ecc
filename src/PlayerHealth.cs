/*
 * The player's health as enemy melee weapons see it: each hit takes its damage and pushes the
 * player away from the hit's origin.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour, IDamagable
{
    public int health = 3;
    public Rigidbody _rigidbody;

    public void OnDamage(DamageContainer damage)
    {
        health -= damage.damage;
        if (_rigidbody != null)
        {
            Vector3 away = (transform.position - damage.origin).normalized;
            _rigidbody.AddForce(away * damage.knockbackForce + Vector3.up * damage.kickupForce, ForceMode.Impulse);
        }
    }
}
