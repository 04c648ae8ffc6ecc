/*
 * Keeps a shared, priority-ordered list of cameras and rebuilds the Universal Render Pipeline
 * camera setup from it whenever a camera registers or unregisters. The highest-priority camera
 * allowed to be base is moved to the end of the list; every other camera then gets its render type
 * and post-processing from its place in the list and is appended to a camera stack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public static class CameraManager
{
    /// <summary>
    /// A struct, so entries in the list are copies and must be written back after changes.
    /// </summary>
    public struct CameraPriority
    {
        public Camera Camera;
        public int Priority;
        public bool CanPromoteToBase;
    }

    public static List<CameraPriority> Cameras = new List<CameraPriority>();

    /// <summary>
    /// Where the base camera (the highest-priority camera allowed to be base) is, or the main
    /// camera when none is registered.
    /// </summary>
    public static Vector3 Position
    {
        get
        {
            var index = Cameras.FindLastIndex(x => x.Camera != null && x.CanPromoteToBase);
            var camera = index >= 0 ? Cameras[index].Camera : Camera.main;
            return camera != null ? camera.transform.position : Vector3.zero;
        }
    }

    public static void RegisterCamera(Camera camera, int priority, bool canPromoteToBase)
    {
        

        // A camera registered twice keeps one entry with the newer priority and flag.
        if (Cameras.Exists(x => x.Camera == camera))
        {
            var index = Cameras.FindIndex(x => x.Camera == camera);
            var c = Cameras[index];
            c.Priority = priority;
            c.CanPromoteToBase = canPromoteToBase;
            // Writes the modified copy back; changing c alone would leave the list unchanged.
            Cameras[index] = c;
        }
        else
        {
            Cameras.Add(new CameraPriority
            {
                Camera = camera,
                Priority = priority,
                CanPromoteToBase = canPromoteToBase
            });
        }

        UpdateCameraStack();
    }

    public static void UnregisterCamera(Camera camera)
    {
        // Unregistering an unknown camera only reruns the stack update.
        if (Cameras.Exists(x => x.Camera == camera))
        {
            var index = Cameras.FindIndex(x => x.Camera == camera);
            Cameras.RemoveAt(index);
        }

        UpdateCameraStack();
    }

    /// <summary>
    /// Sorts by ascending priority, with no stable order among equal priorities, so the base camera
    /// is the highest-priority camera that exists and can be promoted.
    /// </summary>
    public static void UpdateCameraStack()
    {
        // Sort the list of cameras.
        Cameras.Sort((x, y) => x.Priority.CompareTo(y.Priority));

        // Select a new base camera.
        var baseCameraIndex = Cameras.FindLastIndex(x => x.Camera != null && x.CanPromoteToBase);
        // With no eligible camera the base is a default entry whose Camera is null, and the base
        // steps below are skipped.
        var baseCamera = 
            Cameras.Count > 0 && baseCameraIndex >= 0
            ? Cameras[baseCameraIndex]
            : new CameraPriority();

        // Order things that aren't the base camera.
        // But first, ensure that the last entry in the list is the base camera.
        var baseCameraInList = Cameras.FindIndex(x => x.Camera == baseCamera.Camera);
        // Moving the base to the end keeps it last even when a higher-priority camera cannot be
        // promoted: with priorities 1, 5 and 9 where only 5 can promote, the order becomes 1, 9,
        // 5.
        if (baseCameraInList >= 0)
        {
            Cameras.RemoveAt(baseCameraInList);
        }

        if (baseCamera.Camera)
        {
            Cameras.Add(baseCamera);
        }

        // ==== Done ordering. Now apply the order.

        // Setup the cameras: the base camera's stack, and each other camera's own, are rebuilt from the list.
        if (baseCamera.Camera) baseCamera.Camera.GetUniversalAdditionalCameraData().cameraStack.Clear();
        // By default, cameras don't render into overlay space.
        // Set all non-base cameras and not-last cameras as overlay.
        for (int i = 0; i < Cameras.Count; i++)
        {
            var cameraObj = Cameras[i];
            if (cameraObj.Camera != baseCamera.Camera)
            {
                
                var cameraData = cameraObj.Camera.GetUniversalAdditionalCameraData();
                cameraData.cameraStack.Clear();
                ApplyCameraStack(i, baseCamera.Camera ? baseCamera.Camera.GetUniversalAdditionalCameraData() : cameraData);
            }
        }

        if (baseCamera.Camera)
        {
            var baseCameraData = baseCamera.Camera.GetUniversalAdditionalCameraData();
            baseCameraData.renderType = CameraRenderType.Base;
        }
    }

    public static void ApplyCameraStack(int cameraIndex, UniversalAdditionalCameraData baseCameraData)
    {
        // Indices refer to the reordered list: with four cameras and the base at 3, index 2
        // becomes a Base camera with post-processing, index 1 an Overlay with post-processing and
        // index 0 an Overlay without.
        var highestNonBaseCameraIndex = Mathf.Max(0, Cameras.Count - 2);
        // With one or two cameras both indices are 0, so index 0 always takes the first branch.
        var secondHighestNonBaseCameraIndex = Mathf.Max(0, Cameras.Count - 3);

        // Work upwards - last highest non-base camera gets rendered into the camera stack
        // instead of directly to the scene color.
        

        if (cameraIndex == highestNonBaseCameraIndex)
        {
            // Last non base camera.
            var data = Cameras[cameraIndex].Camera.GetUniversalAdditionalCameraData();
            data.renderType = CameraRenderType.Base;
            data.renderPostProcessing = true;
            // Every branch appends the camera to the stack of the data passed in.
            baseCameraData.cameraStack.Add(Cameras[cameraIndex].Camera);
        }
        else if (cameraIndex == secondHighestNonBaseCameraIndex && secondHighestNonBaseCameraIndex != highestNonBaseCameraIndex)
        {
            // Second to last camera.
            var data = Cameras[cameraIndex].Camera.GetUniversalAdditionalCameraData();
            data.renderType = CameraRenderType.Overlay;
            data.renderPostProcessing = true;
            baseCameraData.cameraStack.Add(Cameras[cameraIndex].Camera);
        }
        else
        {
            var data = Cameras[cameraIndex].Camera.GetUniversalAdditionalCameraData();
            data.renderType = CameraRenderType.Overlay;
            data.renderPostProcessing = false;
            baseCameraData.cameraStack.Add(Cameras[cameraIndex].Camera);
        }
    }

    public static void DebugLogStack()
    {
        Debug.Log("[CameraManager] Camera Stack Debug");
        for (int i = 0; i < Cameras.Count; i++)
        {
            var camera = Cameras[i];

            // Each line gives the camera's object name, priority and promotion flag in list order.
            Debug.Log($"{camera.Camera.gameObject.name}  - pri: {camera.Priority} base: {camera.CanPromoteToBase}");
        }
        Debug.Log("---");
        Debug.Log($"Total: {Cameras.Count}");
    }
}
