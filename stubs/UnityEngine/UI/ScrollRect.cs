// Stand-in for UnityEngine.UI.ScrollRect (engine UI): the normalized scroll position with onValueChanged and scrollbar sync; no layout.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps the normalized position (0,1 = top left, as a freshly laid out content) without moving the content:
    /// there is no layout. Setting it clamps to 0..1 (unless Unrestricted), updates the linked scrollbars and raises
    /// onValueChanged; moving a linked scrollbar sets it.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        public enum MovementType { Unrestricted = 0, Elastic = 1, Clamped = 2 }
        public enum ScrollbarVisibility { Permanent = 0, AutoHide = 1, AutoHideAndExpandViewport = 2 }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        private float m_X, m_Y = 1f;
        private Scrollbar m_HorizontalScrollbar, m_VerticalScrollbar;

        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        public float elasticity { get; set; } = 0.1f;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;
        public float scrollSensitivity { get; set; } = 1f;
        public ScrollbarVisibility horizontalScrollbarVisibility { get; set; }
        public ScrollbarVisibility verticalScrollbarVisibility { get; set; }
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get => UnityEventBase.Own(ref m_OnValueChanged, this); set => m_OnValueChanged = value; }

        public Scrollbar horizontalScrollbar
        {
            get => m_HorizontalScrollbar;
            set
            {
                if (m_HorizontalScrollbar != null) m_HorizontalScrollbar.onValueChanged.RemoveListener(SetHorizontalNormalizedPosition);
                m_HorizontalScrollbar = value;
                if (value != null) { value.SetValueWithoutNotify(m_X); value.onValueChanged.AddListener(SetHorizontalNormalizedPosition); }
            }
        }

        public Scrollbar verticalScrollbar
        {
            get => m_VerticalScrollbar;
            set
            {
                if (m_VerticalScrollbar != null) m_VerticalScrollbar.onValueChanged.RemoveListener(SetVerticalNormalizedPosition);
                m_VerticalScrollbar = value;
                if (value != null) { value.SetValueWithoutNotify(m_Y); value.onValueChanged.AddListener(SetVerticalNormalizedPosition); }
            }
        }

        public Vector2 normalizedPosition
        {
            get => new Vector2(m_X, m_Y);
            set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
        }

        public float horizontalNormalizedPosition { get => m_X; set => SetNormalizedPosition(value, 0); }
        public float verticalNormalizedPosition { get => m_Y; set => SetNormalizedPosition(value, 1); }

        private void SetHorizontalNormalizedPosition(float value) => SetNormalizedPosition(value, 0);
        private void SetVerticalNormalizedPosition(float value) => SetNormalizedPosition(value, 1);

        /// <summary>
        /// Raises onValueChanged at once from the setter. Unity's ScrollRect raises it from
        /// LateUpdate after the content bounds change. Here it fires with no content at all, and
        /// setting normalizedPosition can fire it once for each axis that changed.
        /// </summary>
        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            if (movementType != MovementType.Unrestricted) value = Mathf.Clamp01(value);
            if ((axis == 0 ? m_X : m_Y) == value) return;
            if (axis == 0) m_X = value; else m_Y = value;
            var bar = axis == 0 ? m_HorizontalScrollbar : m_VerticalScrollbar;
            if (bar != null) bar.SetValueWithoutNotify(value);
            onValueChanged.Invoke(normalizedPosition);
        }

        public virtual void StopMovement() => velocity = Vector2.zero;
    }
}
