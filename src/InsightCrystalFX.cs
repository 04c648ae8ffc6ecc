/*
 * Colors an insight crystal from an actor. Every renderer gets insight color 0 as _TintColor
 * through one shared property block. The shine particle's start color is set to the same color,
 * and its renderer takes the material from the actor's particle data when that exists.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class InsightCrystalFX : MonoBehaviour
{
	public ActorData debugActor;
	
	public ActorData _currentActor;

	public Renderer[] renderers;

	public MaterialPropertyBlock _propBlock;
	
	public int _matColorID;

	public ParticleSystem shineParticle;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		if (debugActor)
		{
			ActorData newActor = ActorData.GetActorData(debugActor._rememberLinkID);
			
			if (newActor.GetActorType() == ActorType.Insight && newActor.IsInsightDataValid())
				SetActor(newActor);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetActor(ActorData actor)
	{
		_currentActor = actor;

		// Set color
		List<Vector3Int> colors = actor.GetInsightVector3IntColors();

		foreach (Renderer render in renderers)
		{
			if (render)
			{
				// Create property block if it doesn't exist
				if (_propBlock == null)
					_propBlock = new MaterialPropertyBlock();
				
				// Set Color
				_matColorID = Shader.PropertyToID("_TintColor");
				Material mat = render.sharedMaterial;

				// Renderers without a shared material are left untouched.
				if (mat)
				{
					_propBlock.SetColor(_matColorID, commonTypes.ColorVector3IntToHDR(colors[0]));
					render.SetPropertyBlock(_propBlock);
				}
			}
		}

		// Set shine particle color
		if (shineParticle)
		{
			ParticleSystem.MainModule main = shineParticle.main;
			// MainModule is a struct, but its setters write through to the particle system, so
			// this local copy is enough.
			main.startColor = commonTypes.ColorVector3IntToHDR(colors[0]);
		}

		// Set Particle Renderer
		if (shineParticle && actor.particleDataSO)
		{
			ParticleSystemRenderer particleRenderer = shineParticle.GetComponent<ParticleSystemRenderer>();
			particleRenderer.material = actor.particleDataSO.material;
		}
	}
}
