/*
 * Keeps the scene's DirectionalLight pointing the same way as this object, in the editor as well
 * as in play mode. Awake, Update and Reset all call UpdateLight, which copies this transform's
 * forward direction onto the sun light's transform unless bypass is set. A yellow line and a trail
 * of growing cubes along the forward axis show the direction in the scene view.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Lets you simply override the light direction in your light settings SO.
/// </summary>
[ExecuteInEditMode]
public class DirectionalLightOverride : MonoBehaviour
{
	// The kind of light the override asks the sun light to be.
	public enum LightType
	{
		Directional,
		Point
	}

	public LightType p_lightType = LightType.Directional;

	public DirectionalLight _sunlight;
		
	[Tooltip("Check this if you don't want to override the light direction using this component.")]
	public bool bypass = false;
	
	/// <summary>
	/// The light is found by a scene search once and then cached. While no light is found, each
	/// access searches again.
	/// </summary>
	public DirectionalLight SunLight => _sunlight ? _sunlight : _sunlight = FindObjectOfType<DirectionalLight>();

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Awake()
	{
		UpdateLight();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
		UpdateLight();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLight()
	{
		if (SunLight && bypass.Equals(false))
			SunLight.transform.forward = transform.forward;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawLine(transform.position, transform.position + transform.forward);
		Gizmos.color = new Color(1f, 1f, 0f, .2f);
		
		// Outline
		Matrix4x4 defaultMatrix = Gizmos.matrix;
		Gizmos.matrix = transform.localToWorldMatrix;
		float dist = 1f;
		float width = .1f;
		// Each of the 20 cubes sits 10% farther out and is 10% wider than the one before. The
		// first is 0.1 wide at 1 unit, and the twentieth is about 0.61 wide at about 6.1 units.
		// They are drawn in local space through the gizmo matrix, which is restored afterward.
		for (int i = 0; i < 20; i++)
		{
			Gizmos.DrawWireCube(Vector3.forward * dist, new Vector3(width, width, width));
			dist *= 1.1f;
			width *= 1.1f;
		}

		Gizmos.matrix = defaultMatrix;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Reset()
	{
		Awake();
		Update();
	}
}
