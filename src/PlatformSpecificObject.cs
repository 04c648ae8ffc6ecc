using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// This turns on and off renderers and colliders based on the platform you're actually playing on.
/// This is useful if you need separate objects on the same object, but don't want to do it in code.
/// This was specifically made for the Immortal Rainbow location where we needed extra tiles that
/// separated tile bridges from one another.
/// </summary>
public class PlatformSpecificObject : MonoBehaviour
{
	public bool PC;
	public bool Switch;
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		Initialize();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Initialize()
	{
		if (Switch || Application.platform == RuntimePlatform.Switch)
			SetPlatformSwitch();
		else
			SetPlatformPC();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetPlatformPC()
	{
		gameObject.SetActive(true);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetPlatformSwitch()
	{
		if (PC)
			gameObject.SetActive(false);
		else
		{
			gameObject.SetActive(true);
			DisableShadowCasting();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void DisableShadowCasting()
	{
		foreach (MeshRenderer mr in GetComponentsInChildren<MeshRenderer>())
		{
			mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			
			mr.receiveShadows = false;
			mr.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
			mr.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void EnableShadowCasting()
	{
		foreach (MeshRenderer mr in GetComponentsInChildren<MeshRenderer>())
		{ 
			mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
			
			mr.receiveShadows = true;
			mr.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.BlendProbes;
			mr.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.BlendProbes;
		}
	}
}
