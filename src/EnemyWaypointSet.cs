/*
 * Groups the waypoints under one object behind a unique ID. Init collects them and stamps each
 * with the set's ID and colour. OnValidate checks that the ID is unique and renames the object to
 * match.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyWaypointSet : MonoBehaviour
{
    public string waypointSetID;
    [HideInInspector]
    public List<EnemyWaypoint> waypoints;
    public Color editorSetColor;
    public bool waypointSetInactive;

    public void Init()
    {
        // GetComponentsInChildren also searches this object itself and, by default, skips inactive
        // waypoints.
        waypoints = new List<EnemyWaypoint>(transform.GetComponentsInChildren<EnemyWaypoint>());
        foreach (var wp in waypoints)
            wp.SetWaypointSet( this );
    }

    public void OnValidate()
    {
        var first = FindFirstObjectByType<EnemyWaypointSet>();
        if (first != null)
        {
            foreach (var obj in FindObjectsByType<EnemyWaypointSet>( FindObjectsSortMode.None ))
                if (obj.waypointSetID == waypointSetID && obj != this)
                {
                    // On a duplicate ID it logs and returns before the rename below.
                    Debug.LogError(
                        $"There are more than one waypoint sets with the same ID! Use \"{waypointSetID}\" only once across the scene." );
                    return;
                }
        }

        if (gameObject.name != $"Set {waypointSetID}")
            gameObject.name = $"Set {waypointSetID}";
    }

    public EnemyWaypoint GetRandomWaypoint()
    {
        // Random.Range with int arguments excludes the upper bound, so every index is valid. This
        // needs Init to have filled a non-empty list.
        return waypoints[Random.Range( 0, waypoints.Count )];
    }
}
