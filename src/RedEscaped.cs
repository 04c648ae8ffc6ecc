/*
 * Holds a ghost playback, a camera keyframe, an escaped flag, a timer, and objects to turn on and
 * off.
 */
using UnityEngine;
using UnityEngine.Playables;

public class RedEscaped : MonoBehaviour
{
    public GhostPlayback ghostActor;
    public Transform cameraKeyframe;

    public bool m_escaped;
    public float m_timer;

    public GameObject[] turnOn;
    public GameObject[] turnOff;
}
