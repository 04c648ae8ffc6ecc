// Stand-in for BezierSolution.BezierPoint (BezierSolution library): one point of a spline with its two control points.
using UnityEngine;

namespace BezierSolution
{
    public class BezierPoint : MonoBehaviour
    {
        // Control points are kept relative to the point's transform; at zero they sit on the point (a straight segment).
        Vector3 _precedingLocal;
        Vector3 _followingLocal;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Vector3 precedingControlPointPosition
        {
            get { return transform.TransformPoint(_precedingLocal); }
            set { _precedingLocal = transform.InverseTransformPoint(value); }
        }

        public Vector3 followingControlPointPosition
        {
            get { return transform.TransformPoint(_followingLocal); }
            set { _followingLocal = transform.InverseTransformPoint(value); }
        }
    }
}
