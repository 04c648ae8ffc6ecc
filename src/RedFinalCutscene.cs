/*
 * Holds a camera keyframe, a timer, and a stored start position and rotation.
 */
using UnityEngine;
using UnityEngine.Playables;

public class RedFinalCutscene : MonoBehaviour
{
    public Transform cameraKeyframe;

    public float m_timer;

    public Quaternion m_startRot;
    public Vector3 m_startPos;
}
