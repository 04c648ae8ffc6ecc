/*
 * Mesh and renderer helpers: whether a renderer's bounds centre lies in the main camera's view.
 */
using UnityEngine;

public static class MeshUtils
{
    public static bool IsObjectInsideCameraFrustum(Renderer renderer)
    {
        Camera cam = Camera.main;
        if (renderer == null || cam == null)
            return false;
        Vector3 p = cam.WorldToViewportPoint(renderer.bounds.center);
        return p.z > cam.nearClipPlane && p.z < cam.farClipPlane && p.x >= 0f && p.x <= 1f && p.y >= 0f && p.y <= 1f;
    }
}
