/*
 * The rebind popup's button events: replace, clear, cancel and reset the binding.
 */
using System;
using UnityEngine.Events;

namespace UI
{
    public partial class RebindPopup
    {
        [Serializable]
        public class InteractiveRebindReplaceEvent : UnityEvent
        {
        }

        [Serializable]
        public class InteractiveRebindClearEvent : UnityEvent
        {
        }

        [Serializable]
        public class InteractiveRebindCanceledEvent : UnityEvent
        {
        }

        [Serializable]
        public class InteractiveResetRemoveEvent : UnityEvent
        {
        }
    }
}
