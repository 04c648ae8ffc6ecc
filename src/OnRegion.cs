using UnityEngine;

public class OnRegion : MonoBehaviour
{
    public GhostPlayback ghostPlayback;

    public GameObject[] objectsToEnable;
    public MonoBehaviour[] monoBehavioursToEnable;

    public OBB m_obb;
}
