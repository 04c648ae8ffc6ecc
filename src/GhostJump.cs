using UnityEngine;

public class GhostJump : MonoBehaviour
{
	public Transform start;

	public Transform end;

	public OBB m_startRegion;

	public float jumpHeight;

	public float jumpSpeedMult;

	public bool m_active;
}
