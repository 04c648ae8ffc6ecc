/*
 * Trigger zone that fades its music, ambience or sound effects in when a PlayerCharacter enters.
 * On exit it pauses them or fades them out. Setup waits for the toolkit's controller, then
 * initializes each AudioInfo, and triggers are ignored until then. Sound effects play attached to
 * one static holder object that all regions share.
 */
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

		/// <summary>
		/// Chooses the toolkit call in Play: music, ambience or a plain sound.
		/// </summary>
		public Type _type;

		public string _audioID = "";

		public AudioObject _audioObject;

		public float _volumeDefault = 1f;

		public bool _audible = true;

		public OnLeaveRegionBehavior _onLeaveRegionBehavior;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Init(bool firstTime)
		{
			// A zone starts silent; set up again, it plays on where it was audible.
			if (firstTime)
			{
				_audioObject = null;
				_audible = false;
				return;
			}
			if (_audible) Play();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Play()
		{
			switch (_type)
			{
				case Type.Music:
					_audioObject = ClockStone.AudioController.PlayMusic(_audioID, _volumeDefault);
					break;
				case Type.Ambience:
					_audioObject = ClockStone.AudioController.PlayAmbienceSound(_audioID, _volumeDefault);
					break;
				default:
					// Sound effects attach to the shared holder that Setup creates.
					_audioObject = ClockStone.AudioController.Play(_audioID, audioRegionHolder, _volumeDefault);
					break;
			}
			// Every start fades in over FADE_TIME.
			if (_audioObject != null) _audioObject.FadeIn(FADE_TIME);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAudible(bool audible)
		{
			// Returns when nothing changes. The exception is audible staying true with no object;
			// for example, _audible true and no object falls through to Play.
			if (audible == _audible && (!audible || _audioObject != null)) return;
			_audible = audible;
			// The audible state is stored even without an id, so it still follows entry and exit.
			if (string.IsNullOrEmpty(_audioID)) return;
			if (audible)
			{
				if (_audioObject == null) Play();
				else if (_audioObject.IsPaused()) _audioObject.Unpause(FADE_TIME);
				else _audioObject.FadeIn(FADE_TIME);
			}
			else if (_audioObject != null)
			{
				// Pause keeps the position for the Unpause above; Continue fades out instead.
				if (_onLeaveRegionBehavior == OnLeaveRegionBehavior.Pause) _audioObject.Pause(FADE_TIME);
				else _audioObject.FadeOut(FADE_TIME);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnEnterRegion()
		{
			SetAudible(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnStayRegion()
		{
			// Audio that ended or was replaced while inside plays again.
			if (_audible && _audioObject == null) SetAudible(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnLeaveRegion()
		{
			SetAudible(false);
		}
	}

	public static Transform audioRegionHolder;

	/// <summary>
	/// Fade length in seconds for every start, resume, pause and fade out.
	/// </summary>
	public const float FADE_TIME = 0.85f;

	public AudioInfo[] audioInfo;

	public bool _setup;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		StartCoroutine(Setup());
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IEnumerator Setup()
	{
		// Waits for the Audio scene's controller, then sets each zone's audio up once.
		while (ClockStone.AudioController.DoesInstanceExist() == null) yield return null;
		if (audioRegionHolder == null) audioRegionHolder = new GameObject("AudioRegionHolder").transform;
		// On the first run _setup is false, so Init gets true.
		foreach (AudioInfo info in audioInfo) info.Init(!_setup);
		_setup = true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnTriggerEnter(Collider other)
	{
		// Only a PlayerCharacter's collider counts, and only after setup.
		if (!_setup || other.GetComponent<PlayerCharacter>() == null) return;
		foreach (AudioInfo info in audioInfo) info.OnEnterRegion();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnTriggerStay(Collider other)
	{
		if (!_setup || other.GetComponent<PlayerCharacter>() == null) return;
		foreach (AudioInfo info in audioInfo) info.OnStayRegion();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnTriggerExit(Collider other)
	{
		if (!_setup || other.GetComponent<PlayerCharacter>() == null) return;
		foreach (AudioInfo info in audioInfo) info.OnLeaveRegion();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetAudible(bool audible)
	{
		foreach (AudioInfo info in audioInfo) info.SetAudible(audible);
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
