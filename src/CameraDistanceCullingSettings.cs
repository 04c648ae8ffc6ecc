/*
 * Holds the two culling configurations for the camera it sits on, and which one applies first.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraDistanceCullingSettings : MonoBehaviour
{
    [SerializeField] public DistanceCullingConfig defaultDistanceCullingConfig;
    [SerializeField] public DistanceCullingConfig optimizedDistanceCullingConfig;

    [SerializeField] public bool startWithOptimized = false;
}
