/*
 * Drives a tripwire beam's visuals and hum sound. Start builds an audio spline mover from the
 * origin to this object and takes per-renderer copies of the beam, shell and blast materials,
 * which every later colour and discharge write needs. UpdateBeamLength stretches the beam along
 * local Z and places the hit point and energy flow on it. UpdateBeamDischarge blends the sizes and
 * the shader discharge value, then moves the sound spline. OnDischargeStart grows the barb over
 * one second, and Die stops that growth and destroys the sound emitter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ClockStone;
using UnityEngine;

public class TripwireBeam : MonoBehaviour
{
	public Transform transformOrigin;

	public Renderer rendererOrigin;

	public Transform transformBeam;

	public Renderer rendererBeam;

	public Transform transformHitPoint;

	public Renderer rendererHitPoint;

	public Transform transformEnergyFlow;

	public Renderer rendererEnergyFlow;

	public Transform transformBarb;

	public Renderer rendererBarb;

	public Renderer rendererBlast;

	public Material beamMaterial;

	public Material shellMaterial;

	public Material blastMaterial;

	/// <summary>
	/// Shader property names passed to SetColor and SetFloat.
	/// </summary>
	public string _dischargeID;

	public string _shellColorID;

	public string _beamColorID;

	public string _blastColorID;

	public string _blastAltColorID;

	public const float _beamDischargeWidth = 2.5f;

	/// <summary>
	/// Stored so UpdateBeamDischarge can rescale along Z without being given the length again.
	/// </summary>
	public float _beamLength;

	public const float _beamStartLength = 0.0625f;

	public float _beamDischargeAmount;

	public float barbAnimateTime;

	public Color colorBeam;

	public Color colorShell;

	public Color colorBeamPrime;

	public Color colorShellPrime;

	public Color colorBeamBoss;

	public Color colorShellBoss;

	public EnemyTripwire.TripwireType _currentTripwireType;

	public AudioObjectSplineMover _beamSFXMover;

	public const string k_beamAudioID = "TRIPWIRE_BEAM_HUM_LP";

	public Coroutine _animateBarbRoutine;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		this.InitializeBeamSFXMover();
		this._beamSFXMover.InitializeAudio("TRIPWIRE_BEAM_HUM_LP");
		// Renderer.material hands back a copy owned by this renderer, so colour changes affect
		// only this beam. This must run before SetTripwireMaterials or UpdateBeamDischarge.
		this.beamMaterial = this.rendererBeam.material;
		this.shellMaterial = this.rendererOrigin.material;
		this.blastMaterial = this.rendererBlast.material;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void InitializeBeamSFXMover()
	{
		this._beamSFXMover = new AudioObjectSplineMover(CameraManager.Position, "TRIPWIRE_BEAM_HUM_LP");
		// The sound spline runs from the origin to this object with zero tangents.
		this._beamSFXMover.SetSpline((Vector3)this.transformOrigin.Position(), Vector3.zero, (Vector3)base.gameObject.Position(), Vector3.zero);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IEnumerator AnimateBarb()
	{
		float animTime = 0f;
		Animate.PlayParticles(rendererBarb.gameObject.GetComponent<ParticleSystem>());
		while (animTime < barbAnimateTime)
		{
			animTime += TimeManager.DeltaTime;
			float nTime = animTime / barbAnimateTime;
			// Eases the barb's uniform scale between 1 and 2 over barbAnimateTime. The last step
			// can overshoot the end time, so the scale is set to exactly 2 afterwards.
			float EaseInOutSine = Animate.EaseInOutSine(1f, 2f, nTime);
			transformBarb.localScale = new Vector3(EaseInOutSine, EaseInOutSine, EaseInOutSine);
			yield return null;
		}
		transformBarb.localScale = new Vector3(2f, 2f, 2f);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetTripwireBeamType(EnemyTripwire.TripwireType newType)
	{
		this._currentTripwireType = newType;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetTripwireMaterials(Color beam, Color shell)
	{
		this.beamMaterial.SetColor(this._beamColorID, beam);
		// The beam colour also goes into the beam material's alt blast slot. The blast material
		// takes the shell colour as its main colour and the beam colour as its alt colour.
		this.beamMaterial.SetColor(this._blastAltColorID, beam);
		this.shellMaterial.SetColor(this._shellColorID, shell);
		this.blastMaterial.SetColor(this._blastColorID, shell);
		this.blastMaterial.SetColor(this._blastAltColorID, beam);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateBeamLength(float newBeamLength)
	{
		this._beamLength = newBeamLength;
		// The beam is scaled along Z to the length at the resting width 0.0625. The hit point sits
		// 1 short of the end and the energy flow at the middle, so a length of 10 puts them at z 9
		// and z 5.
		this.transformBeam.localScale = new Vector3(0.0625f, 0.0625f, this._beamLength);
		this.transformHitPoint.localPosition = new Vector3(0f, 0f, this._beamLength - 1f);
		this.transformEnergyFlow.localPosition = new Vector3(0f, 0f, this._beamLength / 2f);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetBeamWidth(float width)
	{
		// Only the origin is scaled, and the next UpdateBeamDischarge overwrites this scale.
		this.transformOrigin.localScale = new Vector3(width, width, width);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateBeamDischarge(float dischargeAmount)
	{
		this._beamDischargeAmount = dischargeAmount;
		this.beamMaterial.SetFloat(this._dischargeID, this._beamDischargeAmount);
		// Amount 0 gives the resting sizes and 1 the full discharge sizes: origin 0.5 to 1, beam
		// width 0.0625 to 2.5, energy flow X 0.25 to 0.5. Vector3.Lerp clamps the amount to 0..1.
		// An amount of 0.5 gives a beam width of about 1.28.
		this.transformOrigin.localScale = Vector3.Lerp(new Vector3(0.5f, 0.5f, 0.5f), new Vector3(1f, 1f, 1f), this._beamDischargeAmount);
		this.transformBeam.localScale = Vector3.Lerp(new Vector3(0.0625f, 0.0625f, this._beamLength), new Vector3(2.5f, 2.5f, this._beamLength), this._beamDischargeAmount);
		this.transformEnergyFlow.localScale = Vector3.Lerp(new Vector3(0.25f, 0.5f, this._beamLength * 0.5f), new Vector3(0.5f, 0.5f, this._beamLength * 0.5f), this._beamDischargeAmount);
		// Passes the camera position and the energy flow's world position to the sound spline on
		// every discharge update.
		this._beamSFXMover.UpdateSplinePoints(CameraManager.Position, (Vector3)this.transformEnergyFlow.Position(), Vector3.zero);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Die()
	{
		if (this._animateBarbRoutine != null)
		{
			// The barb keeps whatever scale it had reached when the coroutine is stopped.
			this.barbAnimateTime = 0f;
			base.StopCoroutine(this._animateBarbRoutine);
		}
		// Needs the mover that Start created. The emitter's object is destroyed after its audio is
		// finished.
		this._beamSFXMover.OnAudioFinished();
		UnityEngine.Object.Destroy(this._beamSFXMover.Emitter.gameObject);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDischargeStart()
	{
		// Resets the growth time to one second on each call. A repeated call starts another
		// coroutine without stopping the earlier one.
		this.barbAnimateTime = 1f;
		this._animateBarbRoutine = base.StartCoroutine(this.AnimateBarb());
	}
}
