/*
 * Switches a boss hand between staged states. Each HGState entry owns objects to toggle, a hand
 * renderer with a dissolve value, an animator clip and a soul particle position. SetState turns
 * every entry off, then turns on the entries matching the requested state, plays their clip and
 * moves the soul particles. Start hides all entries and applies startingState, and the Debug
 * methods are fixed shortcuts to SetState.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using eToile;
using UnityEngine;

public class HandofGodController : MonoBehaviour
{
	public List<HGState> stateData;

	public Transform soulParticleHolder;

	[Serializable]
	public class HGState
	{
		public State _state = State.None;

		public GameObject[] activeGameObjects;
		public Renderer handShellRenderer;
		public Animator handAnimator;
		public string handAnimatorAnimationID = "";
	
		/// <summary>
		/// Setup fills this from the renderer's current properties, and every later dissolve write
		/// reuses it.
		/// </summary>
		public MaterialPropertyBlock _propBlock;
	
		public float handDissolveValue = 0;
		public Vector3 soulParticlesPosition;

		public bool _setup;
	
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetActive(bool active)
		{
			// Setup runs lazily on the first SetActive call, which Start makes for every entry.
			if (_setup.Equals(false))
				Setup();
			
			if (activeGameObjects != null)
			{
				foreach (GameObject gmObj in activeGameObjects)
				{
					if (gmObj)
						gmObj.SetActive(active);
				}
			}
			
			if (handShellRenderer)
			{
				handShellRenderer.SetPropertyBlock(_propBlock);
				// The configured dissolve is saved, the shader receives 0, and then the field is
				// restored. Turning an entry off therefore shows dissolve 0 while keeping the
				// configured value, and turning it on writes that value back.
				float dissolveValue = handDissolveValue;
				SetHandDissolveValue(0);
				handDissolveValue = dissolveValue;
			}

			if (active)
			{
				SetHandDissolveValue(handDissolveValue);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Setup()
		{
			if (handShellRenderer)
			{
				_propBlock = new MaterialPropertyBlock();
				handShellRenderer.GetPropertyBlock(_propBlock);
			}
			
			_setup = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetHandDissolveValue(float value)
		{
			handDissolveValue = value;

			if (_propBlock == null || !handShellRenderer)
				return;

			_propBlock.SetFloat("_DissolveBlend", handDissolveValue);
			handShellRenderer.SetPropertyBlock(_propBlock);
		}
	}
	
	public enum State
	{
		None,
		A_AnimatedIntro,
		B_Boss_Intro,
		C_Boss_Chase,
		D_Boss_Chase_2,
		E_Boss_Palm
	}

	public bool _setup;

	public State startingState = State.None;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		foreach (HGState state in stateData)
		{
			state.SetActive(false);

			// SetState is called from inside this loop for each entry matching startingState, and
			// every call reruns the full off-then-on pass over all entries.
			if (state._state.Equals(startingState))
				SetState(startingState);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void DebugSetStateA()
	{
		SetState(State.A_AnimatedIntro);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void DebugSetStateB()
	{
		SetState(State.B_Boss_Intro);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void DebugSetStateC()
	{
		SetState(State.C_Boss_Chase);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void DebugSetStateD()
	{
		SetState(State.D_Boss_Chase_2);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void DebugSetStateE()
	{
		SetState(State.E_Boss_Palm);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetState(State newState)
	{
		// Turn everything off
		foreach (HGState state in stateData)
		{
			state.SetActive(false);
		}
		
		// Turn on the state we want
		foreach (HGState state in stateData)
		{
			// Several entries may share a state. All of them are enabled, and the last one's soul
			// particle position is the one that stays.
			if (state._state.Equals(newState))
			{
				state.SetActive(true);

				if (state.handAnimator)
				{
					state.handAnimator.Play(state.handAnimatorAnimationID);
				}

				SetSoulParticlesPosition(state.soulParticlesPosition);
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetSoulParticlesPosition(Vector3 localPosition)
	{
		if (soulParticleHolder)
		{
			soulParticleHolder.localPosition = localPosition;
		}
	}
}
