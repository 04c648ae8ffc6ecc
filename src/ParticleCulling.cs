using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class ParticleCulling : MonoBehaviour
{
	public float cullRadius;
	public float cullDistance;

	public ParticleSystem target;
	public Camera m_MainCamera;
	public CullingGroup m_CullingGroup;
	public Renderer[] m_ParticleRenderers;
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnEnable()
	{
		if (m_MainCamera == null)
			m_MainCamera = Camera.main;

		if (m_MainCamera == null)
			return;

		target.Play();

		m_ParticleRenderers = target.GetComponentsFromParentAndChildren<Renderer>();

		SetRenderers(m_MainCamera.aspect <= 3.0f);

		m_CullingGroup = new CullingGroup();
		m_CullingGroup.onStateChanged = OnStateChanged;
		m_CullingGroup.SetBoundingSpheres(new[] {new BoundingSphere(transform.position, cullRadius)});
		m_CullingGroup.SetBoundingSphereCount(1);
		m_CullingGroup.targetCamera = m_MainCamera;

		Cull(m_CullingGroup.IsVisible(0) && m_CullingGroup.GetDistance(0) < cullDistance);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDisable()
	{
		if (m_CullingGroup == null)
			return;

		m_CullingGroup.Dispose();
		m_CullingGroup = null;

		target.Stop();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDestroy()
	{
		if (m_CullingGroup == null)
			return;

		m_CullingGroup.Dispose();
		m_CullingGroup = null;
		
		target.Stop();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
		if (m_CullingGroup == null)
			return;

#if UNITY_EDITOR
		if (Time.frameCount % 60 != 0)
			return;
#endif

		BoundingSphere sphere = new BoundingSphere(transform.position, cullRadius);
		BoundingSphere[] spheres = {sphere};
		m_CullingGroup.SetBoundingSpheres(spheres);
		m_CullingGroup.SetBoundingSphereCount(1);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnStateChanged(CullingGroupEvent sphere)
	{
		if (target)
			Cull(sphere.isVisible && sphere.currentDistance < cullDistance);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Cull(bool visible)
	{
		if (target == null)
			return;

		if (visible)
		{
			if (target.isPaused)
				target.Play();
		}
		else
		{
			target.Pause();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetRenderers(bool enable)
	{
		foreach (Renderer rend in m_ParticleRenderers)
		{
			rend.enabled = enable;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDrawGizmosSelected()
	{
#if UNITY_EDITOR
		Handles.DrawWireDisc(transform.position, Vector3.up, cullRadius);
		Handles.color = new Color(0.9f, 0.9f, 0.9f, 0.2f);
		Handles.DrawWireDisc(transform.position, Vector3.up, cullDistance);
#endif
	}
}
