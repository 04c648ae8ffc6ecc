/*
 * Moves this object in a straight line toward a target at a speed that doubles every
 * speedUpAfterSeconds. Meanwhile a looping 3D sound plays at the target through the ClockStone
 * AudioController. The sound is restarted whenever it stops, and it is stopped once when the
 * object arrives.
 */
using UnityEngine;
using ClockStone;
using System.Runtime.CompilerServices;

public class MoveTransform : MonoBehaviour
{
    public Transform target;
    public float speed;
    public float speedUpAfterSeconds;
    public Vector3 m_startPosition;
    public float m_distance;
    public float m_t;
    public float m_timer;
    public AudioObject m_loop;
    public bool m_stoppedAudio;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {

        m_startPosition = transform.position;
        // target must be assigned before Start, which reads its position.
        m_distance = (transform.position - target.position).magnitude;
        m_timer = Time.time;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        if (m_loop == null && AudioController.HasInstance)
        {
            m_loop = AudioController.instance.PlaySound3D("sfx_SmashedRail", AudioMixerChannel.Sfx, target.position, loop: true);
        }
        else if (m_loop != null && AudioController.HasInstance && AudioController.instance.FindAudioObject(m_loop.name) != null && !AudioController.instance.FindAudioObject(m_loop.name).IsPlaying())
        {
            m_loop = AudioController.instance.PlaySound3D("sfx_SmashedRail", AudioMixerChannel.Sfx, target.position, loop: true);
        }

        // With speed 2 and speedUpAfterSeconds 3, speed becomes 4 after three seconds and 8 after
        // six, growing without limit.
        if (Time.time - m_timer > speedUpAfterSeconds)
        {
            speed *= 2;
            m_timer = Time.time;
        }

        // Arrival means a distance under 0.01; m_stoppedAudio makes the stop happen only once.
        if (Vector3.Distance(transform.position, target.position) < 0.01f)
        {
            if (!m_stoppedAudio)
            {
                if (AudioController.HasInstance && AudioController.instance.FindAudioObject(m_loop.name) != null && AudioController.instance.FindAudioObject(m_loop.name).IsPlaying())
                {
                    AudioController.instance.StopAudio(m_loop.name);
                }
                m_stoppedAudio = true;
            }

            m_t = 1;
            return;
        }

        // Each frame moves speed × deltaTime toward the target, stopping on it rather than past it.
        transform.position = Vector3.MoveTowards(transform.position, target.position, Time.deltaTime * speed);
    }
}
