using System.Collections;
using System.Runtime.CompilerServices;
using ClockStone;
using UnityEngine;

public class AudioRegion : MonoBehaviour
{
	[System.Serializable]
	public class AudioInfo
	{
		public enum Type
		{
			Music,
			Ambience,
			SFX
		}

		public enum OnLeaveRegionBehavior
		{
			Continue = 0,
			Pause = 10
		}

		public Type _type;

		public string _audioID = "";

		public AudioObject _audioObject;

		public float _volumeDefault = 1f;

		public bool _audible = true;

		public OnLeaveRegionBehavior _onLeaveRegionBehavior;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Init(bool firstTime)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAudible(bool audible)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnEnterRegion()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnStayRegion()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnLeaveRegion()
		{
		}
	}

	public static Transform audioRegionHolder;

	public const float FADE_TIME = 0.85f;

	public AudioInfo[] audioInfo;

	public bool _setup;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IEnumerator Setup()
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnTriggerEnter(Collider other)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnTriggerStay(Collider other)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnTriggerExit(Collider other)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetAudible(bool audible)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnValidate()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDrawGizmos()
	{
	}
}
