/*
 * Local offsets of the fixed WorldPosition points.
 */
using UnityEngine;

/// <summary>
/// Maps each WorldPosition to a fixed local offset, and unlisted ones give zero.
/// </summary>
public static class StaticTransformList
{
    public static Vector3 GetStaticPosition(WorldPosition position)
    {
        switch (position)
        {
            // Half a unit up and half a unit back.
            case WorldPosition.Front_Core: return new Vector3(0f, 0.5f, -0.5f);
            case WorldPosition.Top: return Vector3.up;
            default: return Vector3.zero;
        }
    }
}
