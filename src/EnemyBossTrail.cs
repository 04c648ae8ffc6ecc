using UnityEngine;

[System.Serializable]
public class EnemyBossTrail
{
	public TrailRenderer _trail; // Optional
	public ParticleSystem _particles; // Optional

	public TrailRenderer trail => _trail;

	// The transform of whichever part the trail has.
	public Transform transform => _trail != null ? _trail.transform : _particles != null ? _particles.transform : null;

	public void Clear()
	{
		if (_trail != null)
		{
			_trail.Clear();
		}

		if (_particles != null)
		{
			_particles.Clear();
		}
	}
}
