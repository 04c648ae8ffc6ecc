using UnityEngine;

public class GhostBullet : MonoBehaviour
{
	public enum GhostBulletType
	{
		Swipe,
		SingleShot,
		Scatter,
		Rocket,
		Mine
	}

	public Vector3 m_hitPosition;

	public float m_travelLength;

	public float m_travelTime;

	public float m_lifeTime;

	public Vector3 m_startPosition;

	public GameObject singleShot;

	public GameObject scatterShot;

	public GameObject rocket;

	public GameObject swipe;

	public GameObject explosion;

	public GhostBulletType m_bulletType;
}
