/*
 * Fades out a card the ghost discarded. Init takes each renderer's material and its starting
 * colour, and each Update scales their alpha by the share of life left, destroying the card once
 * life runs out.
 */
using UnityEngine;

public class GhostCard : MonoBehaviour
{
	public MeshRenderer gunIcon;

	public MeshRenderer outline;

	public ParticleSystem particle;

	public Material m_outlineMaterial;

	public Material m_gunIconMaterial;

	public float m_maxLife;

	public float m_currentLife;

	public Color m_outLineStartColor;

	public Color m_iconStartColor;

	// A card the ghost discarded: it appears where the ghost stood and fades out over its life.
	public void Init(Vector3 pos, Quaternion rotation)
	{
		transform.position = pos;
		transform.rotation = rotation;
		m_currentLife = m_maxLife;
		// Reading .material gives this renderer its own material instance, so the fade changes
		// only this card.
		m_outlineMaterial = outline != null ? outline.material : null;
		m_gunIconMaterial = gunIcon != null ? gunIcon.material : null;
		if (m_outlineMaterial != null)
			m_outLineStartColor = m_outlineMaterial.color;
		if (m_gunIconMaterial != null)
			m_iconStartColor = m_gunIconMaterial.color;
		gameObject.SetActive(true);
		if (particle != null)
			particle.Play();
	}

	public void Update()
	{
		m_currentLife -= Time.deltaTime;
		// With max life 2 and 0.5 left, alpha is 0.25; a max life of zero or less makes alpha 0,
		// and the card is destroyed on its first Update.
		float alpha = m_maxLife > 0f ? Mathf.Clamp01(m_currentLife / m_maxLife) : 0f;
		if (m_outlineMaterial != null)
			m_outlineMaterial.color = new Color(m_outLineStartColor.r, m_outLineStartColor.g, m_outLineStartColor.b, m_outLineStartColor.a * alpha);
		if (m_gunIconMaterial != null)
			m_gunIconMaterial.color = new Color(m_iconStartColor.r, m_iconStartColor.g, m_iconStartColor.b, m_iconStartColor.a * alpha);
		if (m_currentLife <= 0f)
			Destroy(gameObject);
	}
}
