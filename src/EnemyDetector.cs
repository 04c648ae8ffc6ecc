/*
 * Finds the ship enemies should aim at; as a component it marks an enemy as able to detect it.
 */
using UnityEngine;

public class EnemyDetector : MonoBehaviour
{
    /// <summary>The closest ship to the position (there is one ship: the player's), or null.</summary>
    public static Transform GetClosestShip(Vector3 position, bool includeDead, bool includeHidden)
    {
        var ship = ShipManager.Instance;
        return ship != null ? ship.ShipTransform : null;
    }
}
