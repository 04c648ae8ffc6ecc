/*
 * Places a list of transforms inside a rectangle centred on this object's world position every
 * frame, stacking them bottom to top in the Vertical layout and setting each one's scale from
 * elementSize; gizmos show the area and the elements.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class UILayoutGroup : MonoBehaviour
{
    public enum LayoutType {
        Vertical,
        VerticalDistribute,
        Bottom,
        Top,

        Horizontal,
        HorizontalDistribute,
        Left,
        Right,

        Grid,
    }

    public LayoutType layout = LayoutType.Vertical;
    public Vector2 area = new Vector2 (10f,10f);
    public Vector2 elementSize = new Vector2 (.5f, .5f);

    public List<Transform> elements = new List<Transform>();

    public void Update () 
    {
        UpdateLayout();
        UpdateElements();
    }

    public void UpdateLayout () 
    {

    }

    public void UpdateElements ()
    {
        var basePos = transform.position;

        // World-space rectangle whose x and y are its lower-left corner.
        var bounds = new Rect (basePos.x - area.x/2f, basePos.y - area.y/2f, area.x, area.y);

        Vector3 elementScale = new Vector3 (elementSize.x, elementSize.y, 1f);




        switch (layout) {
            case LayoutType.Vertical:
            {
                for (int i = 0; i < elements.Count; i++) 
                {
                    var xCoord = bounds.x + area.x/2f;
                    // Slots split the height evenly from the bottom edge: area.y 10, centre y 0
                    // and four elements give y of -5, -2.5, 0 and 2.5.
                    var yCoord = bounds.y + ((float) i) * area.y/((float)elements.Count);

                    // Writes world position with z fixed at 0, so any parent offset or depth is
                    // discarded.
                    elements[i].position = new Vector3 (xCoord, yCoord, 0f);
                    elements[i].localScale = elementScale;
                }

                break;
            }
        }

    }

    public void OnDrawGizmos () 
    {
        var basePos = transform.position;

        var bounds = new Rect (basePos.x - area.x/2f, basePos.y - area.y/2f, area.x, area.y);

        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube (new Vector3 (bounds.center.x, bounds.center.y), new Vector3 (bounds.width, bounds.height, 0f));


        Gizmos.color = Color.blue;
        for (int i = 0; i < elements.Count; i++) 
        {
            // Each element gets a blue box of its size and a line back to this object's centre.
            Gizmos.DrawWireCube (elements[i].position, new Vector3 (elementSize.x, elementSize.y, 0f));
            Gizmos.DrawLine (elements[i].position, basePos);
        }

    }



}
