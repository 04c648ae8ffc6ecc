using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ClockStone;
using UnityEngine;

public class AudioObjectSplineMover : MonoBehaviour
{
	public Vector3 positionStart;

	public Vector3 positionEnd;

	public string m_audioID;

	public static Dictionary<string, List<AudioObject>> s_audioObjects;

	public static Dictionary<string, List<AudioObjectSplineMover>> s_audioSplines;

	public static List<Vector3> s_positions;

	public static List<float> s_distances;

	public string AudioID
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void PrewarmAudioObjects(string audioID, int count)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void ReleaseAudioObjects()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void Register(string audioID, AudioObjectSplineMover instance)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void Unregister(string audioID, AudioObjectSplineMover instance)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void UpdateAudio()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetLinePositions(Vector3 newPositionStart, Vector3 newPositionEnd)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnEnable()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDisable()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDrawGizmosSelected()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Vector3 GetClosestPointOnFiniteLine(Vector3 point, Vector3 line_start, Vector3 line_end)
	{
		return new Vector3(0, 0, 0);
	}
}
