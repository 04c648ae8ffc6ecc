/*
 * Keeps at most one pre-built card renderer active, picked from a fixed map of card id to renderer
 * field, and sets the book-of-life settings on its TorvaBexAnimator. SetActiveRenderer turns off
 * the previous renderer before turning on the new one, and SetCollectible only acts on the current
 * one. Every non-null SetCard ends with a forced non-collectible setup.
 */
using System.Runtime.CompilerServices;
using MotherGoose.Animation;
using UnityEngine;

public class UICardBakedGraphic : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetCard(PlayerCardData cardData)
	{
		if (cardData == null)
		{
			this.SetActiveRenderer(null);
			return;
		}
		// Ids with no entry, and id 21, leave nothing active; for example, id 7 clears the current
		// renderer.
		int id = cardData.id;
		if (id == 10)
		{
			this.SetActiveRenderer(this.card_Ammo);
		}
		else if (id == 1)
		{
			this.SetActiveRenderer(this.card_Health);
		}
		else if (id == 5)
		{
			this.SetActiveRenderer(this.card_Machinegun);
		}
		else if (id == 3)
		{
			this.SetActiveRenderer(this.card_Pistol);
		}
		else if (id == 21)
		{
			this.SetActiveRenderer(null);
		}
		else if (id == 11)
		{
			this.SetActiveRenderer(this.card_Rapture);
		}
		else if (id == 4)
		{
			this.SetActiveRenderer(this.card_Rifle);
		}
		else if (id == 8)
		{
			this.SetActiveRenderer(this.card_Rocketlauncher);
		}
		else if (id == 2)
		{
			this.SetActiveRenderer(this.card_Shotgun);
		}
		else if (id == 20)
		{
			this.SetActiveRenderer(this.card_Tutorial);
		}
		else if (id == 6)
		{
			this.SetActiveRenderer(this.card_Uzi);
		}
		else
		{
			this.SetActiveRenderer(null);
		}
		this.SetCollectible(false, true);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetActiveRenderer(Renderer r)
	{
		// A null argument just clears the current renderer, as SetCard and ClearCards use it.
		if (this._currentActiveRenderer != null)
		{
			this._currentActiveRenderer.gameObject.SetActive(false);
			this._currentActiveRenderer = null;
		}
		if (r != null)
		{
			r.gameObject.SetActive(true);
			this._currentActiveRenderer = r;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetCollectible(bool collectible, bool force)
	{
		if (this._currentActiveRenderer == null)
		{
			return;
		}
		TorvaBexAnimator component = this._currentActiveRenderer.transform.GetComponent<TorvaBexAnimator>();
		if (component != null)
		{
			// The settings are rewritten only when the flag changes or force is set, so a repeat
			// call with the same value does nothing.
			if (this._currentActiveRendererIsCollectible != collectible || force)
			{
				// Non-collectible sets duration and length to 0 with BookOfLife_End; collectible
				// uses 3 and 0.25 with BookOfLife.
				if (!collectible)
				{
					component.bookOfLifeDuration = 0f;
					component.bookOfLifeLength = 0f;
					component.bookOfLifeTimelimeVariableName = "BookOfLife_End";
				}
				else
				{
					component.bookOfLifeDuration = 3f;
					component.bookOfLifeLength = 0.25f;
					component.bookOfLifeTimelimeVariableName = "BookOfLife";
				}
				// The flag only changes when an animator is found on the current renderer.
				this._currentActiveRendererIsCollectible = collectible;
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ClearCards()
	{
		this.SetActiveRenderer(null);
	}

	public UnityEngine.Renderer card_Ammo;

	public UnityEngine.Renderer card_Health;

	public UnityEngine.Renderer card_Machinegun;

	public UnityEngine.Renderer card_Pistol;

	public UnityEngine.Renderer card_Rapture;

	public UnityEngine.Renderer card_Rifle;

	public UnityEngine.Renderer card_Rocketlauncher;

	public UnityEngine.Renderer card_Shotgun;

	public UnityEngine.Renderer card_Tutorial;

	public UnityEngine.Renderer card_Uzi;

	public Material bakedCardMaterial;

	public Material bakedCardMaterial_Uncollectible;

	public Renderer _currentActiveRenderer;

	public bool _currentActiveRendererIsCollectible;
}
