/*
 * Moves an emitter to the point on the segment from positionStart to positionEnd that lies nearest
 * the listener, and plays a looping sound attached to it. The emitter is repositioned whenever the
 * line or the listener position changes, so the sound seems to come from the closest part of the
 * line.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ClockStone;
using UnityEngine;

public class AudioObjectSplineMover : MonoBehaviour
{
	public Vector3 positionStart;

	public Vector3 positionEnd;

	public string m_audioID;

	/// <summary>
	/// Static collections declared here; the shown code never fills them.
	/// </summary>
	public static Dictionary<string, List<AudioObject>> s_audioObjects;

	public static Dictionary<string, List<AudioObjectSplineMover>> s_audioSplines;

	public static List<Vector3> s_positions;

	public static List<float> s_distances;

	// The object the sound plays on; it sits on the line at the point closest to the listener.
	public Transform Emitter;

	public AudioObject _audioObject;

	public Vector3 m_listenerPosition;

	public AudioObjectSplineMover()
	{
	}

	public AudioObjectSplineMover(Vector3 listenerPosition, string audioID)
	{
		m_listenerPosition = listenerPosition;
		m_audioID = audioID;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void InitializeAudio(string audioID)
	{
		m_audioID = audioID;
		// An emitter made here has the audio id as its name and no parent.
		if (Emitter == null)
			Emitter = new GameObject(audioID).transform;
		// Positioned before playing so the sound starts at the right place.
		UpdateEmitter();
		// Played attached to the emitter so it follows later moves.
		_audioObject = ClockStone.AudioController.Play(audioID, Emitter);
		if (_audioObject != null && _audioObject.primaryAudioSource != null)
			_audioObject.primaryAudioSource.loop = true;
	}

	// The line runs from start to end; the tangents are not used by a straight line.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetSpline(Vector3 start, Vector3 startTangent, Vector3 end, Vector3 endTangent)
	{
		SetLinePositions(start, end);
	}

	// Moves the emitter for a new listener position.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateSplinePoints(Vector3 listenerPosition, Vector3 point, Vector3 tangent)
	{
		// Only the listener position is used; point and tangent are ignored.
		m_listenerPosition = listenerPosition;
		UpdateEmitter();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateEmitter()
	{
		if (Emitter != null)
			Emitter.position = GetClosestPointOnFiniteLine(m_listenerPosition, positionStart, positionEnd);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnAudioFinished()
	{
		if (_audioObject != null)
			_audioObject.Stop();
		// The reference is dropped, so a new sound needs InitializeAudio again.
		_audioObject = null;
	}

	public string AudioID
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return m_audioID;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			m_audioID = value;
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
		positionStart = newPositionStart;
		positionEnd = newPositionEnd;
		// Moves the emitter at once for the new line.
		UpdateEmitter();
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
		// Projects the point onto the line, t = dot(point - start, line) / |line|², with t clamped
		// to 0..1. Example: start (0,0,0), end (10,0,0), point (4,3,0) gives t 0.4 and the result
		// (4,0,0); point (-2,1,0) gives t -0.2, clamped to the start.
		Vector3 line = line_end - line_start;
		float lengthSquared = Vector3.Dot(line, line);
		// A zero-length line returns its start, so the division below never divides by zero.
		if (lengthSquared <= 0f)
			return line_start;
		return line_start + line * Mathf.Clamp01(Vector3.Dot(point - line_start, line) / lengthSquared);
	}
}
