/*
 * On entering any base-layer Animator state, reports "Hidden" for the state named Hidden and
 * "Idle" for all others to the callback from Init, which must be set first.
 */
using System;
using UnityEngine;

public class StateTracker : StateMachineBehaviour
{
	public Action<string> _readyCallback;

	// Raised when a touch drags off the tracked element.
	public event Action OnTouchDrag;

	public void Init(Action<string> readyCallback)
	{
		_readyCallback = readyCallback;
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (layerIndex == 0)
		{
			_readyCallback.Invoke(stateInfo.IsName("Hidden") ? "Hidden" : "Idle");
		}
	}
}
