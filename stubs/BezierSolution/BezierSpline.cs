// Stand-in for BezierSolution.BezierSpline (BezierSolution library): a cubic Bezier spline through its child BezierPoints.
using UnityEngine;

namespace BezierSolution
{
    public class BezierSpline : MonoBehaviour
    {
        /// <summary>The world position at normalizedT in [0, 1]; each segment between two points takes an equal share of t.</summary>
        public Vector3 GetPoint(float normalizedT)
        {
            BezierPoint[] points = GetComponentsInChildren<BezierPoint>();
            if (points.Length == 0)
                return transform.position;
            if (points.Length == 1)
                return points[0].position;
            int i = Segment(points.Length, ref normalizedT);
            Vector3 p0 = points[i].position, p1 = points[i].followingControlPointPosition;
            Vector3 p2 = points[i + 1].precedingControlPointPosition, p3 = points[i + 1].position;
            float t = normalizedT, u = 1f - t;
            return p0 * (u * u * u) + p1 * (3f * u * u * t) + p2 * (3f * u * t * t) + p3 * (t * t * t);
        }

        /// <summary>The normalized tangent at normalizedT; where the control points coincide with the ends, the chord's direction.</summary>
        public Vector3 GetDirection(float normalizedT)
        {
            BezierPoint[] points = GetComponentsInChildren<BezierPoint>();
            if (points.Length < 2)
                return transform.forward;
            int i = Segment(points.Length, ref normalizedT);
            Vector3 p0 = points[i].position, p1 = points[i].followingControlPointPosition;
            Vector3 p2 = points[i + 1].precedingControlPointPosition, p3 = points[i + 1].position;
            float t = normalizedT, u = 1f - t;
            Vector3 tangent = (p1 - p0) * (3f * u * u) + (p2 - p1) * (6f * u * t) + (p3 - p2) * (3f * t * t);
            if (tangent.sqrMagnitude < 1e-10f)
                tangent = p3 - p0;
            return tangent.normalized;
        }

        /// <summary>The segment index for t over count points; t becomes the local t within that segment.</summary>
        static int Segment(int count, ref float t)
        {
            int segments = count - 1;
            t = Mathf.Clamp01(t) * segments;
            int i = Mathf.Min((int)t, segments - 1);
            t -= i;
            return i;
        }
    }
}
