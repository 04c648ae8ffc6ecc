/*
 * The colliders of an enemy's body: switched on and off together (freezing), and measured for the
 * lowest point of the body, which placing the enemy on the ground needs.
 */
using UnityEngine;

public class EnemyColliders : MonoBehaviour
{
    public Collider[] _colliders;

    public Collider[] Colliders
    {
        get
        {
            if (_colliders == null || _colliders.Length == 0)
            {
                _colliders = GetComponentsInChildren<Collider>();
            }
            return _colliders;
        }
    }

    public void SetColliderActive(bool active)
    {
        foreach (var c in Colliders)
        {
            c.enabled = active;
        }
    }

    public Vector3 GetLowestPosition()
    {
        Vector3 lowest = transform.position;
        bool found = false;
        foreach (var c in Colliders)
        {
            Vector3 bottom = c.bounds.center - Vector3.up * c.bounds.extents.y;
            if (!found || bottom.y < lowest.y)
            {
                lowest = bottom;
                found = true;
            }
        }
        return lowest;
    }

    /// <summary>The lowest point of the body if the enemy stood at position (in any state the body is the same).</summary>
    public Vector3 GetPointBottomOffset(Enemy.State state, Vector3 position)
    {
        return GetLowestPosition() - transform.position + position;
    }
}
