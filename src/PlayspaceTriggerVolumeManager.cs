/*
 * Shows or hides groups of objects depending on whether the main camera is inside each group's box
 * or sphere. On Awake each TriggerVolumeGroup builds its Bounds from its objects' renderers. Every
 * LateUpdate while GameManager reports PLAYING, each group tests the camera position and calls
 * SetActive only when the inside or outside state changes. In the editor, OnValidate recomputes
 * the bounds and reactivates every object so hidden groups stay editable, and OnDrawGizmos draws
 * the volumes when drawDebug is on.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class TriggerVolumeGroup
{
    public enum VolumeType
    {
        Box = 0,
        Sphere = 1
    }

    [Header("Volume")]
    public GameObject[] volumeObjects;

    public bool iterateChildObjects = false;
    public bool includeDisabledObjects = false;

    [SerializeField, HideInInspector]
    public Bounds m_Bounds;
    public float m_BoundsRadius;
    /// <summary>
    /// Starts false, so the objects keep whatever active state the scene gave them until the camera
    /// first enters the volume.
    /// </summary>
    public bool m_InVolume = false;

    [Header("Settings")]
    public VolumeType volumeType = VolumeType.Box;
    public float boundsOffset = 0f;

    [Header("Debug")]
    public Color debugColor = Color.white;
    public bool enableDebug = true;


    public void QueryVisibility()
    {
        // SetActive is called only when the state changes: leaving hides the objects, entering
        // shows them, and frames spent wholly inside or wholly outside do nothing.
        if (m_InVolume && !IsInVolume())
        {
            ToggleGameObjects(false);
            m_InVolume = false;
        }
        else if (!m_InVolume && IsInVolume())
        {
            ToggleGameObjects(true);
            m_InVolume = true;
        }
    }

    public void CalculateBounds()
    {
        m_Bounds = default;

        if (iterateChildObjects)
        {
            foreach (GameObject obj in volumeObjects)
            {
                Renderer[] allChildRenderers = obj.GetComponentsInChildren<Renderer>(includeDisabledObjects);

                if (allChildRenderers.Length != 0)
                {
                    // The default Bounds has a zero center and zero size, so seeding from a real
                    // renderer keeps the origin out of the box. The seed is a random child, but
                    // every child is encapsulated next, so the final box is the same. Seeding
                    // happens only while m_Bounds still equals default, which each call resets
                    // first.
                    if (m_Bounds == default)
                    {
                        System.Random random = new System.Random();
                        int index = random.Next(allChildRenderers.Length);

                        m_Bounds = new Bounds(allChildRenderers[index].bounds.center, allChildRenderers[index].bounds.size);
                    }

                    foreach (Renderer rend in allChildRenderers)
                    {
                        m_Bounds.Encapsulate(rend.bounds);
                    }
                }
            }
        }
        else
        {
            foreach (GameObject obj in volumeObjects)
            {
                Renderer renderer = obj.GetComponent<Renderer>();

                if (renderer != null)
                {
                    if (m_Bounds == default)
                    {
                        m_Bounds = new Bounds(renderer.bounds.center, renderer.bounds.size);
                    }

                    m_Bounds.Encapsulate(renderer.bounds);
                }
            }
        }

        // Shifts the center along all three axes at once; an offset of 0.5 moves it by (0.5, 0.5,
        // 0.5).
        m_Bounds.center += Vector3.one * boundsOffset;


        // The sphere radius is the largest half-size, so extents (2, 1, 3) give a radius of 3 and
        // the sphere reaches the box's farthest face.
        m_BoundsRadius = Mathf.Max(m_Bounds.extents.x, m_Bounds.extents.y, m_Bounds.extents.z);
    }

    public bool IsInVolume()
    {

        switch (volumeType)
        {
            case VolumeType.Box:
                return (m_Bounds.Contains(GameManager.Instance.p_CameraTransform.position));

            case VolumeType.Sphere:
                return (Vector3.Distance(GameManager.Instance.p_CameraTransform.position, m_Bounds.center) <= m_BoundsRadius);

            default:
                return false;
        }
    }

    public void ToggleGameObjects(bool value)
    {
        foreach (GameObject obj in volumeObjects)
        {
            obj.SetActive(value);
        }
    }

    public void DrawEditorDebug()
    {
        switch (volumeType)
        {
            case VolumeType.Box:
                Gizmos.color = debugColor;
                Gizmos.DrawWireCube(m_Bounds.center, m_Bounds.extents * 2);
                break;
            case VolumeType.Sphere:
                // Sphere mode draws a horizontal cyan ring with Debug rays, and debugColor applies
                // only to the box.
                Utils.DrawCircle(m_Bounds.center, m_BoundsRadius);
                break;
        }
    }
}

/// <summary>
/// A central manager for <see cref="TriggerVolumeGroup"/>s
/// </summary>
public class PlayspaceTriggerVolumeManager : MonoBehaviour
{
    public TriggerVolumeGroup[] volumeGroups;

    [Header("Debug")]
    public bool drawDebug = false;

    public void Awake()
    {
        foreach (TriggerVolumeGroup visibilityBox in volumeGroups)
        {
            visibilityBox.CalculateBounds();
        }
    }

    public void LateUpdate()
    {
        // Outside PLAYING, visibility stays frozen in its last state.
        if (GameManager.s_PlayState != GameManager.PlayState.PLAYING)
            return;

        foreach (TriggerVolumeGroup visibilityBox in volumeGroups)
        {
            visibilityBox.QueryVisibility();
        }
    }

    public void OnValidate()
    {
        foreach (TriggerVolumeGroup visibilityBox in volumeGroups)
        {
            visibilityBox.CalculateBounds();
        }

        if (!Application.isPlaying)
        {
            for (int i = 0; i < volumeGroups.Length; i++)
            {
                if (volumeGroups[i].volumeObjects != null)
                {
                    for (int j = 0; j < volumeGroups[i].volumeObjects.Length; j++)
                    {
                        volumeGroups[i].volumeObjects[j].SetActive(true);
                    }
                }
            }
        }
    }

    public void OnDrawGizmos()
    {
        if (!drawDebug)
            return;

        foreach (TriggerVolumeGroup visibilityBox in volumeGroups)
        {
            if (visibilityBox.enableDebug)
                visibilityBox.DrawEditorDebug();
        }


    }
}
