/*
 * Moves at a fixed speed along its set direction each physics step, damages any IDamageable
 * trigger it enters, and destroys itself on any trigger contact.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public int damage;

    public float speed;

    public Vector3 movementDirection;

    public void SetupBullet(Vector3 newDirection)
    {
        movementDirection = newDirection;
    }

    public void FixedUpdate()
    {
        base.transform.position += movementDirection * speed * TimeManager.FixedDeltaTime;
    }

    public void OnTriggerEnter(Collider c)
    {
        if (c.TryGetComponent<IDamageable>(out var damageable))
        {
            damageable.OnHit(c.transform.position, damage);
        }

        Destroy(base.gameObject);
    }
}
