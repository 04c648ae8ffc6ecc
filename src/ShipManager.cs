/*
 * The player's ship as enemies chase it: its transform and collider.
 */
using UnityEngine;

public class ShipManager : Singleton<ShipManager>
{
    public Collider ShipCollider;

    public Transform ShipTransform
    {
        get { return ShipCollider != null ? ShipCollider.transform : transform; }
    }

    public Transform GetShipTransform()
    {
        return ShipTransform;
    }
}
