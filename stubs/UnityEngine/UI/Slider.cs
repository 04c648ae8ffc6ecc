// Stand-in for UnityEngine.UI.Slider and Scrollbar (engine UI): clamped values with onValueChanged; move events step the value.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public enum Direction { LeftToRight = 0, RightToLeft = 1, BottomToTop = 2, TopToBottom = 3 }

        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        private SliderEvent m_OnValueChanged = new SliderEvent();
        private float m_MinValue, m_MaxValue = 1f, m_Value;
        private bool m_WholeNumbers;

        public RectTransform fillRect { get; set; }
        public RectTransform handleRect { get; set; }
        public Direction direction { get; set; }
        public SliderEvent onValueChanged { get => UnityEventBase.Own(ref m_OnValueChanged, this); set => m_OnValueChanged = value; }

        public float minValue { get => m_MinValue; set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value); } }
        public float maxValue { get => m_MaxValue; set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value); } }
        public bool wholeNumbers { get => m_WholeNumbers; set { if (m_WholeNumbers == value) return; m_WholeNumbers = value; Set(m_Value); } }

        public virtual float value { get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; set => Set(value); }

        public float normalizedValue
        {
            get => Mathf.Approximately(minValue, maxValue) ? 0f : Mathf.InverseLerp(minValue, maxValue, value);
            set => this.value = Mathf.Lerp(minValue, maxValue, value);
        }

        public virtual void SetValueWithoutNotify(float input) => Set(input, false);

        private float ClampValue(float input)
        {
            float v = Mathf.Clamp(input, minValue, maxValue);
            return m_WholeNumbers ? Mathf.Round(v) : v;
        }

        /// <summary>
        /// Only stores the value and raises the event. Unlike Unity's Slider, it never moves
        /// fillRect or handleRect.
        /// </summary>
        protected virtual void Set(float input, bool sendCallback = true)
        {
            float v = ClampValue(input);
            if (m_Value == v) return;
            m_Value = v;
            if (sendCallback) onValueChanged.Invoke(v);
        }

        private bool Horizontal => direction == Direction.LeftToRight || direction == Direction.RightToLeft;
        private bool Reversed => direction == Direction.RightToLeft || direction == Direction.TopToBottom;
        private float StepSize => m_WholeNumbers ? 1f : (maxValue - minValue) * 0.1f;

        public override void OnMove(AxisEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) { base.OnMove(eventData); return; }
            bool horizontalMove = eventData.moveDir == MoveDirection.Left || eventData.moveDir == MoveDirection.Right;
            // Steps only in Automatic mode. Unity's Slider steps whenever FindSelectableOn for
            // that side returns null. So a slider in Explicit mode with no target on its own axis,
            // or in None mode, changes its value in Unity but only navigates here.
            if (eventData.moveDir == MoveDirection.None || horizontalMove != Horizontal || navigation.mode != Navigation.Mode.Automatic)
            {
                base.OnMove(eventData);
                return;
            }
            bool increase = eventData.moveDir == MoveDirection.Right || eventData.moveDir == MoveDirection.Up;
            if (Reversed) increase = !increase;
            Set(value + (increase ? StepSize : -StepSize));
        }

        public override Selectable FindSelectableOnLeft() => navigation.mode == Navigation.Mode.Automatic && Horizontal ? null : base.FindSelectableOnLeft();
        public override Selectable FindSelectableOnRight() => navigation.mode == Navigation.Mode.Automatic && Horizontal ? null : base.FindSelectableOnRight();
        public override Selectable FindSelectableOnUp() => navigation.mode == Navigation.Mode.Automatic && !Horizontal ? null : base.FindSelectableOnUp();
        public override Selectable FindSelectableOnDown() => navigation.mode == Navigation.Mode.Automatic && !Horizontal ? null : base.FindSelectableOnDown();
    }

    public class Scrollbar : Selectable
    {
        public enum Direction { LeftToRight = 0, RightToLeft = 1, BottomToTop = 2, TopToBottom = 3 }

        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }

        private ScrollEvent m_OnValueChanged = new ScrollEvent();
        private float m_Value, m_Size = 0.2f;
        private int m_NumberOfSteps;

        public RectTransform handleRect { get; set; }
        public Direction direction { get; set; }
        public ScrollEvent onValueChanged { get => UnityEventBase.Own(ref m_OnValueChanged, this); set => m_OnValueChanged = value; }
        public float size { get => m_Size; set => m_Size = Mathf.Clamp01(value); }
        public int numberOfSteps { get => m_NumberOfSteps; set { m_NumberOfSteps = value; Set(m_Value); } }

        /// <summary>0..1, snapped to numberOfSteps when there are more than one.</summary>
        public float value
        {
            get
            {
                float v = m_Value;
                if (m_NumberOfSteps > 1) v = Mathf.Round(v * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1);
                return v;
            }
            set => Set(value);
        }

        public virtual void SetValueWithoutNotify(float input) => Set(input, false);

        /// <summary>
        /// Like Slider, never repositions handleRect or uses size, unlike Unity's Scrollbar, which
        /// updates the handle's anchors on each change.
        /// </summary>
        private void Set(float input, bool sendCallback = true)
        {
            float old = value;
            m_Value = Mathf.Clamp01(input);
            if (old == value) return;
            if (sendCallback) onValueChanged.Invoke(value);
        }

        private bool Horizontal => direction == Direction.LeftToRight || direction == Direction.RightToLeft;
        private bool Reversed => direction == Direction.RightToLeft || direction == Direction.TopToBottom;
        private float StepSize => m_NumberOfSteps > 1 ? 1f / (m_NumberOfSteps - 1) : 0.1f;

        public override void OnMove(AxisEventData eventData)
        {
            bool horizontalMove = eventData.moveDir == MoveDirection.Left || eventData.moveDir == MoveDirection.Right;
            // Uses the same Automatic-only rule as Slider.OnMove, while Unity's Scrollbar steps
            // whenever no selectable is found on its own axis.
            if (!IsActive() || !IsInteractable() || eventData.moveDir == MoveDirection.None || horizontalMove != Horizontal
                || navigation.mode != Navigation.Mode.Automatic)
            {
                base.OnMove(eventData);
                return;
            }
            bool increase = eventData.moveDir == MoveDirection.Right || eventData.moveDir == MoveDirection.Up;
            if (Reversed) increase = !increase;
            Set(Mathf.Clamp01(value + (increase ? StepSize : -StepSize)));
        }

        public override Selectable FindSelectableOnLeft() => navigation.mode == Navigation.Mode.Automatic && Horizontal ? null : base.FindSelectableOnLeft();
        public override Selectable FindSelectableOnRight() => navigation.mode == Navigation.Mode.Automatic && Horizontal ? null : base.FindSelectableOnRight();
        public override Selectable FindSelectableOnUp() => navigation.mode == Navigation.Mode.Automatic && !Horizontal ? null : base.FindSelectableOnUp();
        public override Selectable FindSelectableOnDown() => navigation.mode == Navigation.Mode.Automatic && !Horizontal ? null : base.FindSelectableOnDown();
    }
}
