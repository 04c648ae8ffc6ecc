/*
 * Only holds an OnSelectEvent field and has no behaviour of its own.
 */
using UnityEngine;

namespace UI
{
    public class ItemSelectScroller : MonoBehaviour
    {
        public OnSelectEvent OnSelectEvent;
    }
}
