/*
 * A rock thrown at the player that flies along its direction; parried, it is reflected away from
 * the parrying position, faster and, when given a multiplier, with more damage.
 */
using UnityEngine;

public class BulletRockController : MonoBehaviour
{
    public Vector3 direction = Vector3.forward;
    public float speed = 10f;
    public int damage = 1;
    public bool isReflected;

    public void SetReflected(Vector3 fromPosition, float speedMultiplier, int damageMultiplier = 1)
    {
        Vector3 away = transform.position - fromPosition;
        direction = away.sqrMagnitude > 0f ? away.normalized : -direction;
        speed *= speedMultiplier;
        damage *= damageMultiplier;
        isReflected = true;
    }

    public void Update()
    {
        transform.position += direction * speed * Time.deltaTime;
    }
}
