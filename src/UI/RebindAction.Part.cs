/*
 * The rebind button's event types: the binding display update (display string, device layout,
 * control path), a successful rebind, and the start and stop of an interactive rebind.
 */
using System;
using UnityEngine.Events;
using UnityEngine.InputSystem;

namespace UI
{
    public partial class RebindAction
    {
        [Serializable]
        public class UpdateBindingUIEvent : UnityEvent<RebindAction, string, string, string>
        {
        }

        [Serializable]
        public class SuccessRebindEvent : UnityEvent<RebindAction>
        {
        }

        [Serializable]
        public class InteractiveRebindEvent : UnityEvent<RebindAction, InputActionRebindingExtensions.RebindingOperation>
        {
        }
    }
}
