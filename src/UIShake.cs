/*
 * Jitters this rect around its parent's origin with Perlin noise, about plus or minus 2.5 units on
 * each axis.
 */
using UnityEngine;

public class UIShake : MonoBehaviour
{
    public RectTransform m_rect;
    public Vector3 m_pos;

    public float m_tx = 0;
    public float m_ty = 0;
    
    public void Start()
    {
        m_rect = (RectTransform)this.transform;
    }

    public void Update()
    {
        m_pos = Vector3.zero;
        // The x sample repeats every 80 seconds and the y sample every 40.
        m_tx = ((Time.time * 2) % 160)/160;
        m_ty = ((Time.time * 2) % 80)/80;
        m_pos.x = (Mathf.PerlinNoise(m_tx, m_tx)-0.5f)*5f;
        m_pos.y = (Mathf.PerlinNoise(m_ty, m_ty)-0.5f)*5f;
        m_pos.z = (Mathf.PerlinNoise(m_pos.x, m_pos.y)-0.5f)*5f;
        m_rect.localPosition = m_pos;
    }
}
