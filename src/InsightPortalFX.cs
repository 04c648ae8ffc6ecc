/*
 * Drives an insight portal. It colors the portal shader from an actor's first insight color, plays
 * an open or close sound (and the close animation), and applies a pending actor when enabled.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ClockStone;
using UnityEngine;

public class InsightPortalFX : MonoBehaviour
{
	public Animator portalAnimator;

	public string portalOpenSFX, portalCloseSFX;

	public Renderer portalRenderer;

	public MaterialPropertyBlock _propertyBlock;
	public MaterialPropertyBlock PropBlock => _propertyBlock ?? (_propertyBlock = new MaterialPropertyBlock());

	// Set up the next insight portal so it doesn't display for 1 frame
	public static ActorData NextActor;

	/// <summary>
	/// NextActor is consumed once: the first portal enabled after it is set takes its colors and
	/// clears it, so portals enabled later keep their current colors.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnEnable()
	{
		// Set initial shown
		if (NextActor && NextActor.GetActorType() == ActorType.Insight)
			SetPortalActor(NextActor);
		
		// Reset
		NextActor = null;
	}

	public enum FXType
	{
		Exit,
		EvilExit
	}

	public FXType fxType;

	// An exit portal stands open until the player is inside it.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetState(bool playerInside, FXType type)
	{
		fxType = type;
		SetOpen(!playerInside);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetOpen(bool open)
	{
		string audioID;
		
		// Opening plays only the sound, while closing also plays the animator's Close state. In
		// both cases the sound is attached to the portal at half volume.
		if (open)
		{
			audioID = portalOpenSFX;
		}
		else
		{
			portalAnimator.Play("Close");
			audioID = portalCloseSFX;
		}

		SFX.id newSFX = SFX.PlayOneShot(audioID);
		newSFX.AttachToTransform(transform);
		newSFX.SetVolume(.5f);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetPortalActor(ActorData actor)
	{
		List<Vector3Int> colors = actor.GetInsightVector3IntColors();
		
		Color color1 = commonTypes.ColorVector3IntToHDR(colors[0]);
		Color color2 = Color.black;

		SetPortalColors(color1, color2);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetPortalColors(Color noiseColor, Color portalColor)
	{
		// Set shader parameters
		if (portalRenderer)
		{
			MaterialPropertyBlock propBlock = PropBlock;
			
			// For example, a noise color of (1, 0.5, 0) gives _ColorA (0.3, 0.15, 0) and _ColorB
			// (0.4, 0.2, 0). The background is the portal color doubled, which stays black when
			// the call comes from SetPortalActor.
			propBlock.SetColor("_ColorBackground", portalColor * 2f);
			propBlock.SetColor("_ColorA", noiseColor * .3f);
			propBlock.SetColor("_ColorB", noiseColor / 2.5f);

			portalRenderer.SetPropertyBlock(propBlock);
		}
	}
}
