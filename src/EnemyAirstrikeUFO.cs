/*
 * An airstrike UFO released by an enemy: it flies off along a direction, remembering which kind of
 * enemy sent it.
 */
using UnityEngine;

public class EnemyAirstrikeUFO : MonoBehaviour
{
    public float speed = 6f;
    public Enemy.Type _sender;
    public Vector3 _direction;

    public void Init(Enemy.Type sender, Vector3 direction)
    {
        _sender = sender;
        _direction = direction.normalized;
    }

    public void Update()
    {
        transform.position += _direction * speed * Time.deltaTime;
    }
}
