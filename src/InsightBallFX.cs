using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class InsightBallFX : MonoBehaviour
{
	public ActorData debugActor;
	
	public ActorData _currentActor;

	// "SpriteRenderer" in this case is for legacy purposes
	public Renderer[] renderers;

	public MaterialPropertyBlock _propBlock;
	
	public int _matColorID;
	
	public int _matNoiseMultID;
	public int _matSphereColorMultID;

	public enum BallMode
	{
		Normal,
		Empty
	}

	// Showcase display: which ball this is, the dots marking the focused side, and the glow fade.
	public int ballIndex;
	public bool _locked;
	public int focusIndex;
	public int focusCount = 2;
	public Renderer frontDot;
	public Renderer bottomDot;
	public UnityEngine.UI.Image glowFadeImage;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void EnableDots(bool enable)
	{
		if (frontDot) frontDot.enabled = enable;
		if (bottomDot) bottomDot.enabled = enable;
	}

	// Picks a new side to focus on, unless the ball is locked.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ShuffleFocus()
	{
		if (!_locked)
			focusIndex = Random.Range(0, focusCount);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public int GetOppositeFocusIndex()
	{
		return (focusIndex + focusCount / 2) % focusCount;
	}
	public BallMode ballMode = BallMode.Normal;
	
	[ColorUsage(false, true)]
	public Color emptyColor;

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

		List<Vector3Int> colors = actor.GetInsightVector3IntColors();
		
		// Set particle SpriteRenderer color (it's a sprite atlas and SpriteRenderer for this isn't needed, since it's just used to hold data)
		foreach (SpriteRenderer render in renderers)
		{
			if (render)
			{
				// Create property block if none exists
				if (_propBlock == null)
					_propBlock = new MaterialPropertyBlock();

				// Set Color
				_matColorID = Shader.PropertyToID("_TintColor");
				Material mat = render.sharedMaterial;

				if (mat)
				{
					Color colorDefault = commonTypes.ColorVector3IntToHDR(colors[0]);
					_propBlock.SetColor(_matColorID, colorDefault);

					_propBlock.SetColor("_NubsColor", colorDefault);
					_propBlock.SetColor("_NubsColor2", commonTypes.ColorVector3IntToHDR(colors[1]));
					_propBlock.SetColor("_NubsColor3", commonTypes.ColorVector3IntToHDR(colors[2]));
					
					_matNoiseMultID = Shader.PropertyToID("_DistortColor");
					_propBlock.SetColor(_matNoiseMultID, commonTypes.ColorVector3IntToHDR(colors[3]));
					
					_matSphereColorMultID = Shader.PropertyToID("_SphereColor");
					_propBlock.SetColor(_matSphereColorMultID, commonTypes.ColorVector3IntToHDR(colors[4]));

					render.SetPropertyBlock(_propBlock);
				}
			}
		}
	}
}
