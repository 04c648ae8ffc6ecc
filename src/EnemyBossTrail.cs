using UnityEngine;

[System.Serializable]
public class EnemyBossTrail
{
	public TrailRenderer _trail; // Optional
	public ParticleSystem _particles; // Optional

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
