/*
 * Moves a scrollbar so it tracks the selected entry of a list: Init hooks OnItemSelect onto each
 * child's EventTrigger, and each call maps the entry's position in m_scrollItems to a scrollbar
 * value.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Scrollbar))]
public class UIScrollbarOnSelectScroller : MonoBehaviour
{

	public Scrollbar m_scrollbar;
	[SerializeField] public RectTransform m_itemsParent;
	public List<Selectable> m_scrollItems;
    public int _lastSelectedItemIndex = 0;

    public void Init () {
        for (int i = 0; i < m_itemsParent.childCount; i++) {
            var childEventTrigger = m_itemsParent.GetChild (i).GetComponent<EventTrigger>();
            if (childEventTrigger) {
                var entry = new EventTrigger.Entry();
                entry.eventID = EventTriggerType.Select;
                entry.callback.AddListener(OnItemSelect);
                childEventTrigger.triggers.Add(entry);
            }


        }
    }
    public Selectable LastSelectedItem {
        get {
            // Indexes m_scrollItems by the selected object's sibling index, so it relies on the
            // list following the children's order.
            return m_scrollItems[_lastSelectedItemIndex];
        }
    }

    public void OnItemSelect(BaseEventData eventData)
    {
        _lastSelectedItemIndex = eventData.selectedObject.transform.GetSiblingIndex ();

        var sel = eventData.selectedObject.GetComponent<Selectable>();
        if (sel != null)
        {   
            if(m_scrollItems.Contains(sel))
            {
                float itemNumber = m_scrollItems.IndexOf(sel);
                // Divides by Count - 1 so the first entry gives 0 and the last 1; the value set
                // below is 1 minus this, so with five entries the second gives 0.75, and a single
                // entry keeps 0 and sets 1.
                if (m_scrollItems.Count > 1)
                    itemNumber = (float)(((float)itemNumber)/((float)m_scrollItems.Count - 1f));
                m_scrollbar.value = Mathf.Clamp01(1f -itemNumber);
            }
        }
    }



}
