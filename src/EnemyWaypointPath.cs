using AxKEasing;
using BezierSolution;
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class EnemyWaypointPath
{
    public EnemyWaypoint destination;
    public BezierSpline spline;
    public float travelTimeOverride;

    [Tooltip("At 0, don't face velocity. At 1, face it. It's binary BTW")]
    public AnimationCurve turnToFaceVelocityCurve;

    public EaseType easeTypeOverride;

    public bool isLoop;

    public bool IsSplineSetup()
    {
        return spline != null;
    }

    public bool CanCreateSpline()
    {
        return false;
    }

    public float flyingSpeedMultiplier = 1f;
    public int _currentID = -1;

    /// <summary>Number of waypoints the path leads through (its destination).</summary>
    public int _count
    {
        get { return destination != null ? 1 : 0; }
    }

    public static implicit operator bool(EnemyWaypointPath path)
    {
        return path != null && path.destination != null;
    }

    public void ResetParent()
    {
        _currentID = -1;
    }

    /// <summary>The waypoint at that place on the path; a negative ID means the first.</summary>
    public EnemyWaypoint GetPositionAtID(int id)
    {
        _currentID = Mathf.Clamp(id, 0, _count - 1);
        return destination;
    }
}
