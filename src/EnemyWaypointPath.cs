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
}
