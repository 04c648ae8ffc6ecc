using ClockStone;
using UnityEngine;

public class GhostHintVFX : MonoBehaviour
{
	public static bool hideHintsUntilActivated;

	public Transform holder;

	public Transform suspensionTransform;

	public Transform suspensionTransform2;

	public float _distForTeleport;

	public Vector3 _lastPosition;

	public SpringVector3 springSuspension;

	public SpringVector3 springSuspension2;

	[Range(0f, 1f)]
	public float _visibleAmount;

	public Renderer[] hintOrbRenderers;

	public MaterialPropertyBlock _propBlock;

	public int _shaderIDOpacity;

	public GameObject[] enableWhenVisible;

	public GameObject[] disableWhenVisible;

	public Transform eyeScalerTransform;

	public AudioObject _ambience;
}
