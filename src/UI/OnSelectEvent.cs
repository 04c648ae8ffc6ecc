/*
 * Raised by an item scroller when one of its items is selected, with the item's index.
 */
using System;
using UnityEngine.Events;

namespace UI
{
    [Serializable]
    public class OnSelectEvent : UnityEvent<int>
    {
    }
}
