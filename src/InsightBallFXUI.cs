/*
 * Tints a UI insight ball from an actor's insight colors. The particle raw image takes color 0 and
 * a scale chosen by the ball mode, and the ball image takes color 5. Start applies the debug actor
 * only when it is a valid insight.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ClockStone;
using UnityEngine;
using UnityEngine.UI;

public class InsightBallFXUI : MonoBehaviour
{
	public ActorData debugActor;
	
	public ActorData _currentActor;
	
	public RawImage uiParticleImage;		// raw image holding particle stuff
	public Image uiBallImage;			// image holding ball stuff

	
	public const float PARTICLE_SCALE_NORMAL = 1.3f;
	public const float PARTICLE_SCALE_LARGE = 2.25f;

	public enum BallMode
	{
		Normal,
		Large
	}
	public BallMode ballMode = BallMode.Normal;

	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		if (debugActor)
		{
			// The actor is fetched again by its link ID rather than used as assigned.
			ActorData newActor = ActorData.GetActorData(debugActor._rememberLinkID);
			
			if (newActor.GetActorType() == ActorType.Insight && newActor.IsInsightDataValid())
				SetActor(newActor, BallMode.Normal);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetActor(ActorData actor, BallMode newBallMode)
	{
		ballMode = newBallMode;
		
		_currentActor = actor;

		// The color list needs at least six entries, because index 5 is read.
		List<Vector3Int> colors = actor.GetInsightVector3IntColors();
		
		// Render texture
		if (uiParticleImage)
		{
			// The scale is zeroed first, so a mode other than Normal or Large leaves the particles
			// invisible.
			uiParticleImage.rectTransform.localScale = Vector3.zero;

			if (ballMode == BallMode.Normal)
			    uiParticleImage.rectTransform.localScale = Vector3.one * PARTICLE_SCALE_NORMAL;
			else if (ballMode == BallMode.Large)
				uiParticleImage.rectTransform.localScale = Vector3.one * PARTICLE_SCALE_LARGE;
			
			// Set color
			uiParticleImage.color = commonTypes.ColorVector3IntToHDR(colors[0]);
		}

		// Ball
		if (uiBallImage)
		{
			uiBallImage.color = commonTypes.ColorVector3IntToHDR(colors[5]);
		}
	}           
}
