/*
 * The space enemies target in: the tracked objects they can aim at, the best one for an enemy at
 * a position (the nearest it can see, looking from the enemy raised by its hide offset: only the
 * target's own colliders may stand in the way), and line of sight between two points.
 */
using System.Collections.Generic;
using UnityEngine;

public class KnitSpace : MonoBehaviour
{
    public struct TargetPosition
    {
        public Transform targetObject;
        public Vector3 position;
    }

    public static KnitSpace _instance;
    public readonly List<KnitSpaceTrackedObject> _tracked = new List<KnitSpaceTrackedObject>();

    public static KnitSpace Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("KnitSpace").AddComponent<KnitSpace>();
            }
            return _instance;
        }
    }

    public static bool HasLOS(Vector3 from, Vector3 to, LayerMask mask)
    {
        return !Physics.Linecast(from, to, out RaycastHit _, mask);
    }

    /// <summary>Whether nothing solid but the tracked object itself stands between the eye and it (trigger zones don't block the view).</summary>
    public static bool SeesTracked(Vector3 eye, Transform tracked)
    {
        return !Physics.Linecast(eye, tracked.position, out RaycastHit hit, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore) || hit.collider.transform.IsChildOf(tracked);
    }

    public void Register(KnitSpaceTrackedObject tracked)
    {
        if (!_tracked.Contains(tracked))
        {
            _tracked.Add(tracked);
        }
    }

    public void Unregister(KnitSpaceTrackedObject tracked)
    {
        _tracked.Remove(tracked);
    }

    public KnitSpaceTrackedObject GetTrackedObjectFromTransform(Transform t)
    {
        foreach (var tracked in _tracked)
        {
            if (tracked != null && tracked.transform == t)
            {
                return tracked;
            }
        }
        return null;
    }

    public TargetPosition? GetBestPosition(Vector3 from, float hideOffset)
    {
        Vector3 eye = from + Vector3.up * hideOffset;
        TargetPosition? best = null;
        float bestDist = float.MaxValue;
        foreach (var tracked in _tracked)
        {
            if (tracked == null)
            {
                continue;
            }
            Vector3 pos = tracked.transform.position;
            float dist = Vector3.Distance(eye, pos);
            if (dist < bestDist && SeesTracked(eye, tracked.transform))
            {
                bestDist = dist;
                best = new TargetPosition { targetObject = tracked.transform, position = pos };
            }
        }
        return best;
    }
}
