/*
 * Wraps an Animator with null-checked trigger calls and an index-based table of callbacks for
 * animation events. Unless one is already assigned, Start and OnValidate look for the Animator
 * first on this object and then in its children. Every call to it is skipped while none is found.
 * OnAnimationEvent runs the action at the given index from the list passed to SetAnimationEvents.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class UIAnimatorHelper : MonoBehaviour
{
	public Animator _animator;

	public const string ANIMATOR_TRIGGER = "PLAY";

	public const string TRIGGER_SHOW_FROM_HIDDEN = "SHOW_FROM_HIDDEN";

	public const string TRIGGER_HIDE = "HIDE";

	public const string TRIGGER_SHOW_BLIPS = "SHOW_BLIPS";

	public const string TRIGGER_HIDE_SHOW_BLIPS = "HIDE_SHOW_BLIPS";

	// How a value shown by hand is styled.
	public enum ManualStyle
	{
		UI
	}

	public List<Action> _animationEvents = new List<Action>();

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		if (this._animator == null)
		{
			this._animator = base.GetComponent<Animator>();
			if (this._animator == null)
			{
				this._animator = base.GetComponentInChildren<Animator>();
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Play()
	{
		if (this._animator != null)
		{
			// The literal "PLAY" has the same value as ANIMATOR_TRIGGER.
			this._animator.SetTrigger("PLAY");
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ShowFromHidden()
	{
		SetTrigger(TRIGGER_SHOW_FROM_HIDDEN);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Hide()
	{
		SetTrigger(TRIGGER_HIDE);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void PlayShowBlips()
	{
		SetTrigger(TRIGGER_SHOW_BLIPS);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void PlayHideShowBlips()
	{
		SetTrigger(TRIGGER_HIDE_SHOW_BLIPS);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetTrigger(string trigger)
	{
		if (this._animator != null)
		{
			this._animator.SetTrigger(trigger);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetAnimationEvents(List<Action> animEvents)
	{
		// The list is kept by reference, so changes the caller later makes to it are seen by
		// OnAnimationEvent.
		this._animationEvents = animEvents;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ResetAnimation()
	{
		if (this._animator != null)
		{
			// Stops playback and sets playbackTime back to zero; triggers already set are not
			// cleared here.
			this._animator.StopPlayback();
			this._animator.playbackTime = 0f;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnAnimationEvent(int index)
	{
		// Out-of-range indices and null entries are ignored; for example, index 3 with three
		// entries does nothing.
		if (index >= 0 && index < this._animationEvents.Count && this._animationEvents[index] != null)
		{
			this._animationEvents[index]();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnValidate()
	{
		if (this._animator == null)
		{
			this._animator = base.GetComponent<Animator>();
			if (this._animator == null)
			{
				this._animator = base.GetComponentInChildren<Animator>();
			}
		}
	}
}
