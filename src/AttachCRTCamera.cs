/*
 * Records in success whether GetCRTCamera reported success, calling it once in Start and then
 * every frame until it returns true.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class AttachCRTCamera : MonoBehaviour
{

	public bool success = false;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool GetCRTCamera()
	{
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		success = GetCRTCamera();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
		if (!success)
			success = GetCRTCamera();
	}
}
