/*
 * A node in an enemy movement graph. Each waypoint lists exit paths to other waypoints, holds at
 * most one occupant enemy, and takes its set ID and gizmo colour from its EnemyWaypointSet. Awake
 * copies the world position into data. In the editor, OnValidate refuses self-links and keeps
 * every link two-way, and the selected gizmo draws each exit path as a curve or an arrow.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyWaypoint : MonoBehaviour
{
    [System.Serializable]
    public class WaypointData
    {
        public float waitTime;
        public Vector3 position;
        public float speedMultiplier = 1f;
    }

    public WaypointData data;
    public float HideOffset;
    public bool selected;

    public Vector3 waypointPosition
    {
        get { return transform.position; }
    }

    /// <summary>The path an enemy arriving here flies on: the first exit path.</summary>
    public EnemyWaypointPath path
    {
        get { return exitPaths != null && exitPaths.Count > 0 ? exitPaths[0] : null; }
    }

    public void Awake()
    {
        data.position = transform.position;
    }

    public AxKEasing.EaseType GetEaseType()
    {
        // Without an exit path the ease falls back to EaseInOutQuad.
        return path != null ? path.easeTypeOverride : AxKEasing.EaseType.EaseInOutQuad;
    }

    public List<EnemyWaypointPath> exitPaths;
    public Enemy occupant;

    public string parentWaypointSet;
    public Color waypointSetColor;

    public float enemyAlertDistanceOverride;

    public void LeaveNode()
    {
        occupant = null;
    }

    public bool HasOccupant()
    {
        return occupant != null;
    }

    public void RegisterOccupant( Enemy newEnemy )
    {
        // Overwrites any current occupant without checking HasOccupant; LeaveNode clears it.
        occupant = newEnemy;
    }

    public void OnDrawGizmos()
    {
        DebugExtension.DrawPoint( transform.position, waypointSetColor, scale: 0.8f );
    }

    public void OnDrawGizmosSelected()
    {
        for (int i = 0; i < exitPaths.Count; i++ )
        {
            if (exitPaths[i].destination == null )
			{
                Debug.LogError( $"No destination on the waypoint {gameObject.name}!!!");
                continue;
			}

            const float offsetDistance = 0.2f;
            var localUp = transform.up;
            var offset = localUp * offsetDistance;

            // Spline paths are drawn as a Bezier from the spline's position to the destination,
            // with handles two units back along the spline's right axis and one unit along the
            // destination's right axis.
            if (exitPaths[i].IsSplineSetup())
            {
                DebugExtension.DrawBezier( exitPaths[i].spline.transform.position, exitPaths[i].destination.transform.position, exitPaths[i].spline.transform.position - exitPaths[i].spline.transform.right * 2f, exitPaths[i].destination.transform.position + exitPaths[i].destination.transform.right, waypointSetColor );
            }
            else
            {
                // The arrow starts 0.2 units above the waypoint along its up axis, but its
                // direction is measured between the unshifted positions.
                var vel = exitPaths[i].destination.transform.position - transform.position;

                DebugExtension.DrawArrow(transform.position + offset, vel, waypointSetColor);
            }
        }

        DebugExtension.DrawPoint( transform.position, waypointSetColor, scale: 1.2f );
    }

    public void OnValidate()
    {
        for (var i = 0; i < exitPaths.Count; i++ )
        {
            if (exitPaths[i].destination != null )
	            if (exitPaths[i].destination == this)
	            {
		            exitPaths[i].destination = null;
		            Debug.LogError( "Cannot have a waypoint path to itself!" );
	            }
			else if (exitPaths[i].destination.exitPaths.FindAll(x => x.destination == this).Count == 0)
			{
				// create an exit path back to ourselves
				exitPaths[i].destination.exitPaths.Add( new EnemyWaypointPath() { destination = this, easeTypeOverride = exitPaths[i].easeTypeOverride } );
			}
		}
    }

	public void SetWaypointSet( EnemyWaypointSet set )
	{
		parentWaypointSet = set.waypointSetID;
		waypointSetColor = set.editorSetColor;
	}

    public EnemyWaypointPath GetExitPath( EnemyWaypoint destination )
    {
        for (var i = 0; i < exitPaths.Count; i++ )
        {
            // Returns the first path to that destination, or null when none leads there.
            if (exitPaths[i].destination == destination)
                return exitPaths[i];
        }

        return null;
    }
}
