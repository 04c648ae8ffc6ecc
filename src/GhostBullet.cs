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

	public const float SPEED = 150f;

	// Fired from the ghost: shows the model of its type and flies from start to the recorded hit.
	public void Init(GhostBulletType type, Vector3 start, Vector3 hit)
	{
		m_bulletType = type;
		m_startPosition = start;
		m_hitPosition = hit;
		m_travelLength = Vector3.Distance(start, hit);
		m_travelTime = 0f;
		transform.position = start;
		if (singleShot != null) singleShot.SetActive(type == GhostBulletType.SingleShot);
		if (scatterShot != null) scatterShot.SetActive(type == GhostBulletType.Scatter);
		if (rocket != null) rocket.SetActive(type == GhostBulletType.Rocket || type == GhostBulletType.Mine);
		if (swipe != null) swipe.SetActive(type == GhostBulletType.Swipe);
		if (explosion != null) explosion.SetActive(false);
		gameObject.SetActive(true);
	}

	// Travels to the hit position, where a rocket or mine explodes; gone after its life time.
	public void Update()
	{
		m_travelTime += Time.deltaTime;
		float t = m_travelLength > 0f ? Mathf.Clamp01(m_travelTime * SPEED / m_travelLength) : 1f;
		transform.position = Vector3.Lerp(m_startPosition, m_hitPosition, t);
		if (t >= 1f && explosion != null && !explosion.activeSelf && (m_bulletType == GhostBulletType.Rocket || m_bulletType == GhostBulletType.Mine))
			explosion.SetActive(true);
		if (m_travelTime >= m_lifeTime)
			Destroy(gameObject);
	}
}
