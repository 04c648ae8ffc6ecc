/*
 * The latest status change of each world object, until it is read as an alert.
 */
using System.Collections.Generic;

public static class StatusChangeRecords
{
    public static readonly Dictionary<WorldObject, StatusChange> _records = new Dictionary<WorldObject, StatusChange>();

    public static void Record(WorldObject worldObject, StatusChange change)
    {
        if (worldObject != null)
        {
            _records[worldObject] = change;
        }
    }

    public static StatusChange GetAlert(WorldObject worldObject)
    {
        return worldObject != null && _records.TryGetValue(worldObject, out var change) ? change : null;
    }
}
