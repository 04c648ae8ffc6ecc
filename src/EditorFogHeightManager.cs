using System.Runtime.CompilerServices;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class EditorFogHeightManager : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnEnable()
	{
		Shader.SetGlobalFloat("_FogHeight", transform.position.y);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnLevelWasLoaded(int level)
	{
		Shader.SetGlobalFloat("_FogHeight", transform.position.y);
	}
}
