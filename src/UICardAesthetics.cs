/*
 * Renders one card face: a skinned mesh whose materials are indexed as base, design and backing,
 * TextMeshPro ammo and ability texts, and a UICardBakedGraphic that can stand in for the live
 * mesh. SetCard decides which of the two shows and fills in the texts. While enabled, the
 * component is registered with UpdateManagerComponent, and OnUpdate eases the local position
 * spring, animates the fake AA frame, decays the flash and grows the rip. Rip starts RipRoutine;
 * the routine's handle in _ripRoutine is what IsRipping reports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;

public class UICardAesthetics : MonoBehaviour, IManagedUpdateBehaviour
{
	public Material CardMat
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			// Renderer.material returns this renderer's own instance; the first one fetched is
			// cached and reused.
			if (this._cardMat == null)
			{
				this._cardMat = this.cardRenderer.material;
			}
			return this._cardMat;
		}
	}

	public Material CardDesignMat
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			if (this._cardDesignMat == null)
			{
				// Index 1 is treated as the design material here, in ResetMaterials and in
				// RetrieveDefaultTextures.
				this._cardDesignMat = this.cardRenderer.materials[1];
			}
			return this._cardDesignMat;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		// Start shows the deck's equipped card through the baked graphic, then SetVisible(true)
		// turns the live renderer and texts back on.
		this._currentCard = RM.mechController.deck.GetEquippedCard();
		this.SetCard(this._currentCard, true);
		this.SetVisible(true);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void RetrieveDefaultTextures()
	{
		// The flag is static: the defaults come from the first instance that calls this and are
		// shared by all later ones.
		if (UICardAesthetics._defaultTexturesRetrieved)
		{
			return;
		}
		UICardAesthetics._defaultCardDesignTexture = this.cardRenderer.materials[1].GetTexture(UICard._IDTexture);
		// The background default is read from sharedMaterials, while the other two are read from
		// the instanced materials.
		UICardAesthetics._defaultCardBGTexture = this.cardRenderer.sharedMaterials[2].GetTexture(UICard._IDTexture);
		UICardAesthetics._defaultColorMaskTexture = this.cardRenderer.materials[1].GetTexture(UICard._IDColorMask);
		UICardAesthetics._defaultTexturesRetrieved = true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Reset()
	{
		this.ResetMaterials();
		this.ResetSpringPosition();
		this.SetCard(RM.mechController.deck.GetEquippedCard(), true);
		this.SetVisible(true);
		// This runs after ResetSpringPosition snapped the spring to _startLocalPosition, so the
		// spring ends at zero.
		this._internalPositionSpring.jump = Vector3.zero;
		this._internalPositionSpring.SetTarget(this._internalPositionSpring.jump, true);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ResetMaterials()
	{
		if (this.cardRenderer == null)
		{
			return;
		}
		this.cardRenderer.materials[1].Property(MotherGoose.Animation.Animator.TIMELINE, MotherGoose.Animation.Animator.STATE_CARD_BOOK_OF_LIFE_END, 0f);
		this.cardRenderer.materials[0].SetFloat(UICard._IDCollectible, 0f);
		this.cardRenderer.materials[1].Property(UICard._IDFlash, 0f);
		this.cardRenderer.materials[1].Property(UICard._IDRip, 0f);
		this.cardRenderer.materials[1].Property(UICard._IDDissolve, 0f);
		// The colour mask keyword is turned off only on design materials that expose _ColorMask.
		if (this.cardRenderer.materials[1].HasProperty("_ColorMask"))
		{
			this.cardRenderer.materials[1].DisableKeyword("COLORMASK_ENABLE");
		}
		this.cardRenderer.materials[2].Property(UICard._IDDissolve, 0f);
		this.cardBakedGraphic.bakedCardMaterial.Property(UICard._IDDissolve, 0f);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ResetSpringPosition()
	{
		this._currentlyInHand = false;
		this._internalPositionSpring.jump = this._startLocalPosition;
		this._internalPositionSpring.SetTarget(this._internalPositionSpring.jump, true);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CheckDiscardAmmoVisibility(bool visible)
	{
		// Only hiding is handled; passing true leaves the texts as they are.
		if (!visible)
		{
			this.textDiscardAmmo.gameObject.SetActive(false);
			this.textDiscardAbility.gameObject.SetActive(false);
			this.textDiscardAbility_Localized.gameObject.SetActive(false);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetVisible(bool visible)
	{
		this.cardRenderer.gameObject.SetActive(visible);
		if (this.fakeAAFrame != null)
		{
			this.fakeAAFrame.gameObject.SetActive(visible);
		}
		if (!visible)
		{
			this.textDiscardAmmo.gameObject.SetActive(false);
			this.ammoHolder.SetActive(false);
			this.textDiscardAbility.gameObject.SetActive(false);
			this.textDiscardAbility_Localized.gameObject.SetActive(false);
			this.textAmmoMax.gameObject.SetActive(false);
			return;
		}
		this.textDiscardAmmo.gameObject.SetActive(true);
		this.ammoHolder.SetActive(true);
		this.textDiscardAbility.gameObject.SetActive(true);
		this.textDiscardAbility_Localized.gameObject.SetActive(true);
		this.textAmmoMax.gameObject.SetActive(true);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetCard(PlayerCard card, bool useBakedGraphic)
	{
		this._currentCard = card;
		if (card == null)
		{
			this.SetVisible(false);
			return;
		}
		PlayerCardType cardtype = card.data.cardtype;
		if (cardtype != PlayerCardType.Template)
		{
			if (cardtype != PlayerCardType.Ability)
			{
				bool showCard = true;
				// Cards with ids 101 to 112 inclusive are hidden and return before any text is
				// filled in.
				if (card.data.id > 100 && card.data.id < 113)
				{
					showCard = false;
				}
				if (!showCard)
				{
					this.SetVisible(false);
					return;
				}
				if (useBakedGraphic)
				{
					this.SetVisible(false);
				}
				else
				{
					this.SetVisible(true);
				}
			}
			else
			{
				this.SetVisible(true);
			}
			// The life texture is set only when there are at least two materials and the design
			// material has _LifeTex; it comes from CardLibraryAsset by card id.
			if (this.cardRenderer != null && this.cardRenderer.materials != null && this.cardRenderer.materials.Length >= 2 && this.CardDesignMat.HasProperty("_LifeTex"))
			{
				this.CardDesignMat.SetTexture("_LifeTex", CardLibraryAsset.GetByID(card.data.id).bookOfLifeTexture);
			}
			base.gameObject.name = "Card " + card.data.cardName;
			// With a negative ammo count and more than one copy, the big number shows the quantity
			// (currentAmmo -1 with quantity 3 shows 3) and the max label's parent moves up by 1.
			// Otherwise currentAmmo is shown at z -0.5 and the max label's parent stays at the
			// origin.
			if (card.currentAmmo < 0 && card.quantity > 1)
			{
				this.textAmmo.color = Color.white;
				this.textAmmo.text = "" + card.quantity;
				this.textAmmo.transform.localPosition = Vector3.zero;
				this.textAmmoMax.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
				this.textAmmoMax.transform.parent.localPosition = new Vector3(0f, 1f, -0.5f);
			}
			else
			{
				this.textAmmo.color = Color.white;
				this.textAmmo.text = "" + card.currentAmmo;
				this.textAmmo.transform.localPosition = new Vector3(0f, 0f, -0.5f);
				this.textAmmoMax.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
				this.textAmmoMax.transform.parent.localPosition = new Vector3(0f, 0f, 0f);
			}
			this.CheckDiscardAmmoVisibility(true);
			this.textAmmoMax.text = "" + card.data.clipSize;
			this.SetCardAmmo(this._currentCard);
			this.UpdateCardAbilityDisplay(card);
		}
		else
		{
			this.SetVisible(false);
		}
		// The baked path hides the live renderer and texts. When the tutorial graphic is active,
		// the CardAesthetics child is scaled to 1.25; other cards use scale one.
		if (useBakedGraphic)
		{
			this.cardBakedGraphic.SetCard(card.data);
			if (this.cardBakedGraphic.card_Tutorial.gameObject.activeInHierarchy)
			{
				base.transform.Find("CardAesthetics").localScale = new Vector3(1.25f, 1.25f, 1.25f);
			}
			else
			{
				base.transform.Find("CardAesthetics").localScale = Vector3.one;
			}
			this.SetVisible(false);
		}
		else
		{
			// Without the baked graphic, the baked renderer is cleared and the live face is shown.
			this.cardBakedGraphic.SetCard(null);
			this.SetVisible(true);
		}
		// Template cards also reach the baked-graphic step and this ammo update.
		this.SetCardAmmo(card);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnEnable()
	{
		UpdateManagerComponent.Add(this);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDisable()
	{
		UpdateManagerComponent.Remove(this);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnUpdate(float deltaTime)
	{
		this._internalPositionSpring.Update(false);
		base.transform.localPosition = this._internalPositionSpring.jump;
		// While the fake AA frame is shown, it wobbles around -30 degrees by up to 0.75 with the
		// sine of three times game time. It is hidden once this card's local rotation is within
		// 0.01 of zero.
		if (this.fakeAAFrame != null && this.fakeAAFrame.gameObject.activeInHierarchy)
		{
			if (base.transform.localEulerAngles.Nearly(new Vector3(0f, 0f, 0f), 0.01f))
			{
				this.fakeAAFrame.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				this.fakeAAFrame.gameObject.SetActive(false);
			}
			else
			{
				this.fakeAAFrame.transform.localEulerAngles = new Vector3(0f, -30f - Mathf.Sin(Time.time * 3f) * 0.75f, 90f);
			}
		}
		Material material = this.CardDesignMat;
		if (material != null && material.HasProperty(UICard._IDFlash))
		{
			// Flash drops by FLASH_DECAY, 11 per second, so a Flash of 1 falls to 0 in about 0.09
			// s.
			this.UpdateFlashAmount(material.GetFloat(UICard._IDFlash) - 11f * deltaTime);
		}
		if (material != null && this.IsRipping())
		{
			float ripAmount = material.GetFloat(UICard._IDRip);
			// Above 10.009999, the full-rip value that RipRoutine sets, growth stops and the rest
			// of this update is skipped.
			if (ripAmount > 10.009999f)
			{
				return;
			}
			// Growth is proportional to the current rip value, so it stays at zero until
			// RipRoutine sets 0.01; for example, 0.01 with a deltaTime of 0.02 gains about 0.0009.
			ripAmount += material.GetFloat(UICard._IDRip) / 0.22f * deltaTime;
			this.SetRipAmount(ripAmount);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsRipping()
	{
		return this._ripRoutine != null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ResetRip()
	{
		this.SetRipAmount(0f);
		if (this._ripRoutine != null)
		{
			base.StopCoroutine(this._ripRoutine);
			this._ripRoutine = null;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Rip(Action onComplete)
	{
		// The handle is kept so that IsRipping stays true until the routine clears it or ResetRip
		// stops it.
		this._ripRoutine = base.StartCoroutine(this.RipRoutine(onComplete));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IEnumerator RipRoutine(Action onComplete)
	{
		// Rip and dissolve start at zero, and the backing fades on its own coroutine at the same
		// time.
		this.CardDesignMat.Property(UICard._IDRip, 0f);
		this.CardDesignMat.Property(UICard._IDDissolve, 0f);
		this.CardMat.Property(UICard._IDDissolve, 0f);
		this.FadeOutBackground();
		yield return new WaitForSeconds(0.1f);
		this.CardDesignMat.Property(UICard._IDRip, 0.01f);
		yield return new WaitForSeconds(0.22f);
		// After RIP_TIME the rip jumps to the value that ends OnUpdate's growth, and the animator
		// is set holstered and rewound.
		this.CardDesignMat.Property(UICard._IDRip, 10.009999f);
		Animator cardAnimator = this.cardRenderer.GetComponent<Animator>();
		cardAnimator.SetBool(MotherGoose.Animation.Animator.PARAM_IS_HOLSTERED, true);
		cardAnimator.StopPlayback();
		cardAnimator.playbackTime = 0f;
		yield return new WaitForSeconds(0.01f);
		float dissolveAmount = 0f;
		// Dissolve climbs at 1/0.3 per second, so at 1/60 s per frame it passes 1 after about 18
		// frames.
		while (dissolveAmount <= 1f)
		{
			dissolveAmount += 1f / 0.3f * Time.deltaTime;
			this.SetDissolveAmount(dissolveAmount);
			yield return null;
		}
		// _ripRoutine is cleared before the callback, so IsRipping is already false when
		// onComplete runs.
		this._ripRoutine = null;
		Action action = onComplete;
		if (action != null)
		{
			action();
		}
		yield break;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetCollectible(bool collectible)
	{
		if (this.cardRenderer == null)
		{
			return;
		}
		// Collectible is written as 1 or 0 on the base material and passed to the baked graphic
		// without force.
		this.CardMat.Property(UICard._IDCollectible, collectible ? 1f : 0f);
		this.cardBakedGraphic.SetCollectible(collectible, false);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Flash()
	{
		if (this.cardRenderer == null)
		{
			return;
		}
		this.CardDesignMat.Property(UICard._IDFlash, 1f);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void FlashAmmo()
	{
		this.textAmmo.color = new Color(1f, 0.2f, 0.2f, 1f);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CollectCard()
	{
		this.fxShine.Play();
		this.SetCollectible(false);
		this.cardBakedGraphic.bakedCardMaterial.Property(MotherGoose.Animation.Animator.TIMELINE, "BookOfLife_End", 0f);
		this.cardBakedGraphic.bakedCardMaterial_Uncollectible.Property(MotherGoose.Animation.Animator.TIMELINE, "BookOfLife_End", 0f);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetCardAmmo(PlayerCard card)
	{
		// Bottomless cards hide all three ammo texts; otherwise the discard ammo text shows only
		// on non-hero faces. Both paths make the same TIMELINE Property call on the baked
		// material.
		if (card.bottomless)
		{
			this.textAmmo.gameObject.SetActive(false);
			this.textAmmoMax.gameObject.SetActive(false);
			this.textDiscardAmmo.gameObject.SetActive(false);
			this.cardBakedGraphic.bakedCardMaterial.Property(MotherGoose.Animation.Animator.TIMELINE, "BookOfLife_End", 0f);
			return;
		}
		this.textAmmo.gameObject.SetActive(true);
		this.textAmmoMax.gameObject.SetActive(true);
		this.textDiscardAmmo.gameObject.SetActive(!this.isHeroCard);
		this.cardBakedGraphic.bakedCardMaterial.Property(MotherGoose.Animation.Animator.TIMELINE, "BookOfLife_End", 0f);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetInHand(bool inHand)
	{
		// Hero faces ignore this; in hand the face snaps to local zero, and out of hand it snaps
		// to _startLocalPosition.
		if (this.isHeroCard)
		{
			return;
		}
		this._currentlyInHand = inHand;
		if (!inHand)
		{
			this._internalPositionSpring.jump = this._startLocalPosition;
		}
		else
		{
			this._internalPositionSpring.jump = Vector3.zero;
		}
		this._internalPositionSpring.SetTarget(this._internalPositionSpring.jump, true);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateCardAbilityDisplay(PlayerCard card)
	{
		this.textDiscardAbility.text = UICard.GetAbilityNameFormatted(card.data);
		this.textDiscardAbility_Localized.textPieceClear();
		this.textDiscardAbility_Localized.textPieceAdd("Ability", UICard.GetAbilityNameFormatted(card.data));
		this.textDiscardAbility_Localized.Localize();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetRipAmount(float t)
	{
		this.CardDesignMat.Property(UICard._IDRip, t);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetDissolveAmount(float t)
	{
		this.CardDesignMat.Property(UICard._IDDissolve, t);
		// The backing material is only touched when there are three or more materials.
		if (this.cardRenderer.materials.Length >= 3)
		{
			this.cardRenderer.materials[2].Property(UICard._IDDissolve, t);
		}
		this.cardBakedGraphic.bakedCardMaterial.Property(UICard._IDDissolve, t);
		this.cardBakedGraphic.bakedCardMaterial_Uncollectible.Property(UICard._IDDissolve, t);
		// The ammo texts are made fully transparent on every dissolve step.
		this.textAmmo.alpha = 0f;
		this.textAmmoMax.alpha = 0f;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateFlashAmount(float t)
	{
		this.CardDesignMat.Property(UICard._IDFlash, t);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void FadeOutBackground()
	{
		base.StartCoroutine(this.FadeOutBackgroundRoutine());
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetCardBackingDissolveAmount(float t)
	{
		this.cardRenderer.materials[2].Property(UICard._IDDissolve, t);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IEnumerator FadeOutBackgroundRoutine()
	{
		float t = 0f;
		while (t <= 1f)
		{
			// The backing dissolve also passes 1 in about 0.3 s.
			t += 1f / 0.3f * Time.deltaTime;
			this.SetCardBackingDissolveAmount(t);
			yield return null;
		}
		yield break;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetFakeAA(bool enabled)
	{
		// Only disabling is handled; true leaves the frame as it is.
		if (!enabled)
		{
			this.fakeAAFrame.gameObject.SetActive(false);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static UICardAesthetics()
	{
	}

	public bool isHeroCard;

	public bool isWorldSpaceCard;

	public TextMeshPro textAmmo;

	public TextMeshPro textDiscardAmmo;

	public TextMeshPro textAmmoMax;

	public GameObject ammoHolder;

	public TextMeshPro textDiscardAbility;

	public TorvaBexLocalizedText textDiscardAbility_Localized;

	public Material textAmmoNormalMaterial;

	public Material textAmmoOverstockMaterial;

	public UICardBakedGraphic cardBakedGraphic;

	public SkinnedMeshRenderer cardRenderer;

	public Material _cardMat;

	public Material _cardDesignMat;

	public Renderer fakeAAFrame;

	public Animation fxShine;

	public SpringVector3 _internalPositionSpring = new SpringVector3();

	public Vector3 _startLocalPosition = Vector3.zero;

	public bool _currentlyInHand;

	public PlayerCard _currentCard;

	public const float FLASH_DECAY = 11f;

	public bool m_init;

	public const float BOOK_OF_LIFE_PULSE_AMOUNT = 0.75f;

	public const float BOOK_OF_LIFE_PULSE_SPEED = 3f;

	/// <summary>
	/// Static, so it is shared across all instances and filled once by RetrieveDefaultTextures.
	/// </summary>
	public static bool _defaultTexturesRetrieved;

	public static Texture _defaultCardDesignTexture;

	public static Texture _defaultCardBGTexture;

	public static Texture _defaultColorMaskTexture;

	public bool _cardDesignTextureOverridden;

	public bool _cardBGTextureOverridden;

	public bool _cardColorMaskTextureOverridden;

	public const float RIP_TIME = 0.22f;

	public const float RIP_HANGTIME = 0.01f;

	public const float RIP_DISSOLVE_TIME = 0.3f;

	/// <summary>
	/// Non-null while RipRoutine runs; IsRipping reads it.
	/// </summary>
	public Coroutine _ripRoutine;
}
