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
}
