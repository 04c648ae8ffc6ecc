/*
 * A chest in the world that gives gifts; its grid position gives it a unique ID.
 */
using UnityEngine;

public class ChestPickupActor : Actor
{
    [System.Serializable]
    public class GridPosition
    {
        public string uniqueHashID;

        public void AssignUniqueId(Component owner)
        {
            if (string.IsNullOrEmpty(uniqueHashID)) uniqueHashID = owner.name + "@" + owner.transform.position;
        }
    }

    public GridPosition gridPosition = new GridPosition();
}
