/*
 * Records every light's intensity and the camera background colour at start. From the third frame
 * on, it restores those values every frame and advances a running timer.
 */
using UnityEngine;

public class MenuCamera : MonoBehaviour
{

	public Vector3 m_vel;
	public Vector3 m_startPosition;
	public ShakePosition shake;
	public Light[] lights;
	public float[] m_orginalIntensity;
	public float m_time;

	public int m_delayFrames;
	public void Start()
	{
		// Only lights present when Start runs are tracked and restored.
		lights = FindObjectsOfType<Light>();
		m_orginalIntensity = new float[lights.Length];
		for (int i = 0; i < lights.Length; i++)
		{
			Light light = lights[i];
			m_orginalIntensity[i] = light.intensity;
		}
		m_startPosition = transform.position;

        if (cam == null)
            cam = Camera.main;
        if (cam != null)
            m_startColor = cam.backgroundColor;
    }
	public Camera cam;
	public Color m_startColor;
	// Update is called once per frame
	public void Update()
	{

		// The first two frames skip the restore and don't advance m_time.
		if (m_delayFrames < 2)
		{
			m_delayFrames += 1;
			return;
		}
        if (cam == null)
            cam = Camera.main;
        if (cam != null)
            cam.backgroundColor = m_startColor;
		for (int i = 0; i < lights.Length; i++)
		{
			Light light = lights[i];
			light.intensity = m_orginalIntensity[i];
		}
		m_time += Time.deltaTime;
	}
}
