/*
 * A region a ghost runs into: the objects and behaviours it holds are switched on when it does.
 */
using UnityEngine;

public class OnRegion : MonoBehaviour
{
    public GhostPlayback ghostPlayback;

    public GameObject[] objectsToEnable;
    public MonoBehaviour[] monoBehavioursToEnable;

    public OBB m_obb;

    // The region is the box this transform marks out.
    public void Start()
    {
        m_obb = OBB.FromTransform(transform);
    }

    // When the playback's ghost runs into the region, its objects and behaviours are switched on, once.
    public void Update()
    {
        if (ghostPlayback == null || ghostPlayback.m_ghostActor == null || !ghostPlayback.m_ghostActor.gameObject.activeInHierarchy || !m_obb.Contains(ghostPlayback.m_ghostActor.transform.position))
            return;
        foreach (GameObject o in objectsToEnable)
            if (o != null) o.SetActive(true);
        foreach (MonoBehaviour m in monoBehavioursToEnable)
            if (m != null) m.enabled = true;
        enabled = false;
    }
}
