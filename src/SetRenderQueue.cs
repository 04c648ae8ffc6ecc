/*
 * On Awake, sets the renderer's material render queue to m_queues[0].
 */
using UnityEngine;


public class SetRenderQueue : MonoBehaviour {

    [SerializeField]
    public int[] m_queues;

    public void Awake()
    {
        GetComponent<Renderer>().material.renderQueue = m_queues[0];
    }
}
