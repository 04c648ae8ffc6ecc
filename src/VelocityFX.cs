/*
 * Shows a speed effect around the player. FixedUpdate snaps a sphere to the player's body and
 * measures its velocity as a spring goal. Update advances the spring, turns its magnitude into an
 * amount through a curve, writes that amount to the material's _Amount, and sets the looping wind
 * sound's volume from it.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ClockStone;
using UnityEngine;

public class VelocityFX : MonoBehaviour
{
	public Transform sphereTransform;
	public Renderer meshRenderer;
	public Material _mat;

	public int _IDAmount;

	public Vector3 _lastPosition;
	public Vector3 _velocity;
	public SpringVector3 _springVec;
	public AnimationCurve opacityByVelocityCurve;
	public float yMultiplier = 1;
	
	
	public ClockStone.AudioObject _sfxWindLoop;
	public ClockStone.AudioObject SFXWindLoop => _sfxWindLoop ?? (_sfxWindLoop = new ClockStone.AudioObject(transform, "Wind_Loop_Constant_1", new List<string>() {""}, false, false, 8, 0));
	public AnimationCurve volumeByVelocityCurve;
	public float volumeUngroundedMultiplier = 1;
	public float volumeUngroundedBaseAddition = .2f;
	public float volumeBase = .15f;

	public float NormalOutputValue
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return GetVelocityFXAmount();
		}
	}
	
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		// Reading .material gives this renderer its own material instance, so setting _Amount does
		// not affect other renderers.
		_mat = meshRenderer.material;
		_IDAmount = Shader.PropertyToID("_Amount");
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void FixedUpdate()
	{
		if (Player.instance)
		{
			_lastPosition = sphereTransform.position;
			sphereTransform.position = Player.instance._renderer.transform.position;
			// For example, moving 0.2 units in a 0.02-second step gives 10 units per second.
			_velocity = (sphereTransform.position - _lastPosition) / Time.fixedDeltaTime;
			_springVec.goal = _velocity;
			sphereTransform.rotation = Player.instance.transform.rotation;
		}
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
		const float y_smoothness = 11;
		_springVec.Update();
		// The vertical part of the spring value is replaced by the goal's y scaled by yMultiplier
		// / 11. A rise of 22 units per second with a multiplier of 1 gives 2.
		float yValue = (_springVec.goal.y * yMultiplier) / y_smoothness;
		
		_springVec.val = new Vector3(_springVec.val.x, yValue, _springVec.val.z);

		float fxAmount = GetVelocityFXAmount();

		if (_mat)
		{
			_mat.SetFloat(_IDAmount, fxAmount);
		}
		
		if (Player.instance && SFXWindLoop != null && SFXWindLoop.IsInitialized() && SFXWindLoop.activeSFX != null)
			SFXWindLoop.SetVolume(volumeBase + volumeByVelocityCurve.Evaluate(fxAmount));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public float GetVelocityFXAmount()
	{
		float fxAmount = opacityByVelocityCurve.Evaluate(_springVec.val.magnitude);

		// Fetching the amount also hides the mesh whenever the amount is zero or less.
		if (meshRenderer)
			meshRenderer.enabled = fxAmount > 0;

		return fxAmount;
	}
}
