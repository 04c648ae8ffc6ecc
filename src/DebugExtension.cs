/*
 * Debug shapes drawn with Debug.DrawLine: a point cross, an arrow, a circle and a bezier curve.
 */
using UnityEngine;

public static class DebugExtension
{
    public const int CIRCLE_SEGMENTS = 24;
    public const int BEZIER_SEGMENTS = 16;

    public static void DrawPoint(Vector3 position, Color color, float scale = 1f)
    {
        // h is half the scale, so each of the three axis lines is scale units long and centred on
        // position; scale 1 draws lines from -0.5 to +0.5.
        float h = scale * 0.5f;
        Debug.DrawLine(position - Vector3.right * h, position + Vector3.right * h, color);
        Debug.DrawLine(position - Vector3.up * h, position + Vector3.up * h, color);
        Debug.DrawLine(position - Vector3.forward * h, position + Vector3.forward * h, color);
    }

    public static void DrawArrow(Vector3 position, Vector3 direction, Color color)
    {
        Vector3 tip = position + direction;
        Debug.DrawLine(position, tip, color);
        // Both barbs are 0.25 units long, point back along the direction and are turned 30 degrees
        // either way about world Y, so a vertical arrow's barbs lie along its shaft and a zero
        // direction gets zero-length barbs.
        Vector3 back = -direction.normalized * 0.25f;
        Debug.DrawLine(tip, tip + Quaternion.Euler(0f, 30f, 0f) * back, color);
        Debug.DrawLine(tip, tip + Quaternion.Euler(0f, -30f, 0f) * back, color);
    }

    public static void DrawCircle(Vector3 position, Color color, float radius)
    {
        Vector3 last = position + Vector3.right * radius;
        for (int i = 1; i <= CIRCLE_SEGMENTS; i++)
        {
            // The circle lies flat in the XZ plane and starts at +X; 24 steps of 15 degrees bring
            // the last point (i = 24) back to the start, closing the loop.
            float a = i * Mathf.PI * 2f / CIRCLE_SEGMENTS;
            Vector3 next = position + new Vector3(Mathf.Cos(a), 0f, Mathf.Sin(a)) * radius;
            Debug.DrawLine(last, next, color);
            last = next;
        }
    }

    public static void DrawBezier(Vector3 start, Vector3 end, Vector3 startTangent, Vector3 endTangent, Color color)
    {
        Vector3 last = start;
        for (int i = 1; i <= BEZIER_SEGMENTS; i++)
        {
            float t = (float)i / BEZIER_SEGMENTS, u = 1f - t;
            // Cubic Bezier form, with the tangents used as the control points themselves rather
            // than offsets from the ends; t = 1 lands exactly on end.
            Vector3 next = u * u * u * start + 3f * u * u * t * startTangent + 3f * u * t * t * endTangent + t * t * t * end;
            Debug.DrawLine(last, next, color);
            last = next;
        }
    }
}
