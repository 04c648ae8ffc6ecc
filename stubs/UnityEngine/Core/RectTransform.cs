// Stand-in for UnityEngine.RectTransform (engine): a Transform with anchors, pivot and size; plain values, no layout.
using System;

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }
        public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }

        private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f);
        private Vector2 m_SizeDelta = new Vector2(100f, 100f), m_Pivot = new Vector2(0.5f, 0.5f);

        public RectTransform() { }

        public Vector2 anchorMin { get => m_AnchorMin; set { m_AnchorMin = value; Changed(); } }
        public Vector2 anchorMax { get => m_AnchorMax; set { m_AnchorMax = value; Changed(); } }
        public Vector2 sizeDelta { get => m_SizeDelta; set { m_SizeDelta = value; Changed(); } }
        public Vector2 pivot { get => m_Pivot; set { m_Pivot = value; Changed(); } }
        /// <summary>
        /// Read and written as localPosition's x and y, with no offset for the anchors' reference
        /// point in the parent rect, which Unity adds.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot);
            set
            {
                var delta = value - offsetMin;
                sizeDelta -= delta;
                anchoredPosition += Vector2.Scale(delta, Vector2.one - m_Pivot);
            }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot);
            set
            {
                var delta = value - offsetMax;
                sizeDelta += delta;
                anchoredPosition += Vector2.Scale(delta, m_Pivot);
            }
        }

        private Vector2 ParentSize()
        {
            return m_Parent is RectTransform p ? p.rect.size : Vector2.zero;
        }

        public Rect rect
        {
            get
            {
                var ps = ParentSize();
                var size = m_SizeDelta + Vector2.Scale(m_AnchorMax - m_AnchorMin, ps);
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            var ps = ParentSize();
            var sd = m_SizeDelta;
            int i = (int)axis;
            sd[i] = size - ps[i] * (m_AnchorMax[i] - m_AnchorMin[i]);
            sizeDelta = sd;
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
            bool end = edge == Edge.Top || edge == Edge.Right;
            float anchor = end ? 1f : 0f;
            var min = m_AnchorMin; min[axis] = anchor; anchorMin = min;
            var max = m_AnchorMax; max[axis] = anchor; anchorMax = max;
            var sd = m_SizeDelta; sd[axis] = size; sizeDelta = sd;
            var ap = anchoredPosition;
            ap[axis] = end ? -inset - size * (1f - m_Pivot[axis]) : inset + size * m_Pivot[axis];
            anchoredPosition = ap;
        }

        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            // A null or short array is ignored silently here, whereas Unity logs an error for it.
            if (fourCornersArray == null || fourCornersArray.Length < 4) return;
            var r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4) return;
            GetLocalCorners(fourCornersArray);
            var m = localToWorldMatrix;
            for (int i = 0; i < 4; i++) fourCornersArray[i] = m.MultiplyPoint3x4(fourCornersArray[i]);
        }

        /// <summary>
        /// Empty: nothing is recomputed here, unlike Unity, which updates the rect transforms in
        /// this call.
        /// </summary>
        public void ForceUpdateRectTransforms() { }
    }
}
