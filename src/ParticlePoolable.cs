using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// This exists because we want to use a particle system when we want to, and use it
/// in a cached way. We can lifetime hop this in script if we want, or set it to infinite.
/// </summary>
public class ParticlePoolable : MonoBehaviour
{
	public ParticleSystem _particles;

	[SerializeField]
	[HideInInspector]
	public ParticleSystem[] _childParticles;
	
	public bool _spawned;
	
	public float _lifetimeTimer;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetLoop(bool loop)
	{
		if (_particles)
		{
			ParticleSystem.MainModule main = _particles.main;
			main.loop = loop;
		}

		if (loop.Equals(true))
		{
			if (_particles)
			{
				_particles.Play();
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnSpawn(float lifetime = Mathf.Infinity)
	{
		gameObject.SetActive(true);
		
		if (_particles)
		{
			ParticleSystem.MainModule main = _particles.main;
			
			ParticleSystem.MinMaxCurve moduleStartLifetime = main.startLifetime;
			moduleStartLifetime.mode = ParticleSystemCurveMode.TwoConstants;

			if (lifetime == Mathf.Infinity)
				main.loop = true;
			
			moduleStartLifetime.constantMin = lifetime;
			moduleStartLifetime.constantMax = lifetime;

			main.startLifetime = moduleStartLifetime;
		}

		_lifetimeTimer = lifetime;
		_spawned = true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetLifetime(float newLifetime)
	{
		if (newLifetime.Equals(Mathf.Infinity))
		{
			SetLoop(true);
		}
		else
		{
			SetLoop(false);
			_lifetimeTimer = newLifetime;
		}
	}
	
	// Undoes the parent's scale, so the effect shows at its own size in the world.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void RetainScaleInWorldSpace()
	{
		if (transform.parent == null)
			return;

		Vector3 parentScale = transform.parent.lossyScale;
		transform.localScale = new Vector3(1f / parentScale.x, 1f / parentScale.y, 1f / parentScale.z);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
		if (_spawned && _lifetimeTimer != Mathf.Infinity)
		{
			_lifetimeTimer -= Time.deltaTime;
			
			if (_lifetimeTimer <= 0)
			{
				gameObject.SetActive(false);
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Reset()
	{

	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnValidate()
	{
		_particles = GetComponent<ParticleSystem>();

		if (_childParticles == null || _childParticles.Length == 0)
		{
			if (_particles)
				_childParticles = _particles.GetComponentsInChildren<ParticleSystem>();
		}
	}
}
