/*
 * Holds a set of player cameras; GetFirstActivePlayerCameraFromList returns the first entry that
 * is not null and is active in the hierarchy, or null when there is none.
 */
using UnityEngine;

public class BillboardHelper : MonoBehaviour
{
    public PlayerCamera[] m_playerCameras;
    public PlayerCamera m_activePlayerCamera;

    public PlayerCamera playerCamera {
        get {
            return m_activePlayerCamera;
        }

    }

    public PlayerCamera GetFirstActivePlayerCameraFromList()
    {
        int length = m_playerCameras.Length;
        for(int i = 0; i < length; ++i)
        {
            if(m_playerCameras[i] != null && m_playerCameras[i].gameObject.activeInHierarchy)
            {
                return m_playerCameras[i];
            }
        }
        return null;
    }

    public void LateUpdate() 
    {
    }
}
