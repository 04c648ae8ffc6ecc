/*
 * Round-robin over the projectile prefabs of the active projector: GetIncrement hands out the next
 * index and the projector it belongs to.
 */
using UnityEngine;

public static class ProjectilePoolIndex
{
    public class Projector
    {
        public GameObject[] projectors = new GameObject[0];
    }

    public static Projector current = new Projector();
    public static int _index = -1;

    public static int GetIncrement(out Projector projector)
    {
        projector = current;
        int count = current.projectors.Length;
        _index = count > 0 ? (_index + 1) % count : 0;
        return _index;
    }
}
