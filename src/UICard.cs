/*
 * Controls one card shown in hand or in world space. It holds the PlayerCard and its data,
 * forwards display state to each UICardAesthetics in UICards, and moves its own transform with
 * three vector springs. UICards[0] is the main face: card setup, the ability text, the animator
 * for use, collect and discard states, and the rip all go through it. Ammo, in-hand, collectible
 * and rank display are applied to every entry. Once a discard starts, _heroDidDiscardAbility stays
 * set and blocks later ammo, rank, fire, collect and discard calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;

public class UICard : MonoBehaviour
{
	public bool HeroDidDiscardAbility
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return this._heroDidDiscardAbility;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		// Objects whose name contains "Hero" mark their main face as the hero card and start it
		// with the holstered bool set.
		if (base.gameObject.name.Contains("Hero"))
		{
			this.UICards[0].isHeroCard = true;
			this.UICards[0].cardRenderer.GetComponent<Animator>().SetBool(MotherGoose.Animation.Animator.PARAM_IS_HOLSTERED, true);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsRipping()
	{
		UICardAesthetics[] cards = this.UICards;
		for (int i = 0; i < cards.Length; i++)
		{
			if (cards[i].IsRipping())
			{
				return true;
			}
		}
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string GetAbilityNameFormatted(PlayerCardData data)
	{
		if (data == null)
		{
			return string.Empty;
		}
		// An empty enum text is returned as is. Otherwise the regex removes each underscore and
		// upper-cases the first letter and each letter after an underscore, so abc_def becomes
		// AbcDef.
		if (string.IsNullOrEmpty(data.discardAbility.ToString()))
		{
			return data.discardAbility.ToString();
		}
		return Regex.Replace(data.discardAbility.ToString(), "(?:^|_)(.)", (Match match) => match.Groups[1].Value.ToUpper());
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetCard(PlayerCard card, bool onPickup = false, bool dontUseBakedCard = false)
	{
		this._cardData = card.data;
		this._playerCard = card;
		if (this.cardBG != null)
		{
			// The background is hidden for Health cards and always when hideBG is set; the
			// shadowcaster follows the same rule with forceHideShadowcaster.
			this.cardBG.SetActive(this._cardData.cardtype != PlayerCardType.Health);
			if (this.hideBG)
			{
				this.cardBG.SetActive(false);
			}
		}
		if (this.cardShadowcaster != null)
		{
			this.cardShadowcaster.SetActive(this._cardData.cardtype != PlayerCardType.Health && !this.forceHideShadowcaster);
			if (this.forceHideShadowcaster)
			{
				this.cardShadowcaster.SetActive(false);
			}
		}
		// Only the main face is set here, with the baked graphic unless dontUseBakedCard is set.
		// SetCardRank below then calls SetCard on every face with useBakedGraphic false, unless a
		// discard has happened.
		this.UICards[0].SetCard(card, !dontUseBakedCard);
		for (int i = 0; i < this.UICards.Length; i++)
		{
			this.UICards[i].isWorldSpaceCard = this.isWorldSpaceCard;
		}
		// Health and Ability cards get rank -1, which hides the ammo and ability texts. Other
		// cards get rank 0 only when PlayerCardDeck.CARD_RANK_MAX is zero or less, and -1
		// otherwise.
		if (this._cardData.cardtype == PlayerCardType.Health)
		{
			Debug.LogError("Setting Healthcard! Not using!");
			this.SetCardRank(-1, false);
		}
		else if (this._cardData.cardtype == PlayerCardType.Ability)
		{
			this.UICards[0].textDiscardAbility.text = UICard.GetAbilityNameFormatted(this._cardData);
			this.UICards[0].textDiscardAbility_Localized.textPieceClear();
			this.UICards[0].textDiscardAbility_Localized.textPieceAdd("Ability", UICard.GetAbilityNameFormatted(this._cardData));
			this.UICards[0].textDiscardAbility_Localized.Localize();
			this.SetCardRank(-1, false);
		}
		else if (PlayerCardDeck.CARD_RANK_MAX <= 0)
		{
			this.SetCardRank(0, false);
		}
		else
		{
			this.SetCardRank(-1, false);
		}
		// Each spring is snapped to its current target, so a reused card does not ease in from
		// where it last was.
		this.positionSpring.jump = this.positionSpring.target;
		this.rotationSpring.jump = this.rotationSpring.target;
		this.scaleSpring.jump = this.scaleSpring.target;
		this.positionSpring.SetTarget(this.positionSpring.jump, true);
		this.rotationSpring.SetTarget(this.rotationSpring.jump, true);
		this.scaleSpring.SetTarget(this.scaleSpring.jump, true);
		// This overwrites the rank SetCardRank just stored, so CurrentCardRank reads 0 right after
		// SetCard.
		this._currentRank = 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public PlayerCardData GetCurrentCardData()
	{
		return this._cardData;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public PlayerCard GetCurrentPlayerCard()
	{
		return this._playerCard;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetInHand(bool inHand)
	{
		this._inHand = inHand;
		for (int i = 0; i < this.UICards.Length; i++)
		{
			this.UICards[i].SetInHand(inHand);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ResetAesthetics()
	{
		for (int i = 0; i < this.UICards.Length; i++)
		{
			this.UICards[i].ResetMaterials();
			this.UICards[i].ResetSpringPosition();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool GetInHand()
	{
		return this._inHand;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetCardAmmo(PlayerCard card)
	{
		if (this.HeroDidDiscardAbility)
		{
			return;
		}
		for (int i = 0; i < this.UICards.Length; i++)
		{
			this.UICards[i].SetCardAmmo(card);
		}
	}

	public int CurrentCardRank
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return this._currentRank;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetCardRank(int rank, bool onPickup)
	{
		if (this.HeroDidDiscardAbility)
		{
			return;
		}
		for (int i = 0; i < this.UICards.Length; i++)
		{
			// Every face is refreshed from _playerCard first, so SetCard must have run before any
			// rank change.
			this.UICards[i].SetCard(this._playerCard, false);
		}
		// A negative rank hides the discard ammo, ammo holder, ability text and max ammo on every
		// face. Zero or more shows them, with the ammo as "+N" clamped at zero (currentAmmo -1
		// shows "+0") and clipSize as the max.
		if (rank < 0)
		{
			foreach (UICardAesthetics cardAesthetics in this.UICards)
			{
				cardAesthetics.textDiscardAmmo.gameObject.SetActive(false);
				cardAesthetics.ammoHolder.SetActive(false);
				cardAesthetics.textDiscardAbility.gameObject.SetActive(false);
				cardAesthetics.textAmmoMax.gameObject.SetActive(false);
			}
			this.UICards[0].CheckDiscardAmmoVisibility(false);
		}
		else
		{
			foreach (UICardAesthetics cardAesthetics in this.UICards)
			{
				cardAesthetics.textDiscardAmmo.gameObject.SetActive(true);
				cardAesthetics.textDiscardAmmo.text = "+" + ((this._playerCard.currentAmmo >= 0) ? this._playerCard.currentAmmo : 0);
				cardAesthetics.ammoHolder.SetActive(true);
				cardAesthetics.textDiscardAbility.gameObject.SetActive(true);
				cardAesthetics.textAmmoMax.gameObject.SetActive(true);
				cardAesthetics.textAmmoMax.text = "" + this._playerCard.data.clipSize;
			}
			this.UICards[0].CheckDiscardAmmoVisibility(true);
		}
		this._currentRank = rank;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnFire()
	{
		if (this.HeroDidDiscardAbility)
		{
			return;
		}
		// The main face's animator is rewound, cleared of the holstered bool and sent to the use
		// state; the ability text is then hidden on every face.
		Animator cardAnimator = this.UICards[0].cardRenderer.GetComponent<Animator>();
		cardAnimator.StopPlayback();
		cardAnimator.playbackTime = 0f;
		cardAnimator.SetBool(MotherGoose.Animation.Animator.PARAM_IS_HOLSTERED, false);
		cardAnimator.Play(MotherGoose.Animation.Animator.STATE_CARD_USE);
		for (int i = 0; i < this.UICards.Length; i++)
		{
			this.UICards[i].textDiscardAbility.gameObject.SetActive(false);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnCollectAmmo()
	{
		if (this.HeroDidDiscardAbility)
		{
			return;
		}
		Animator cardAnimator = this.UICards[0].cardRenderer.GetComponent<Animator>();
		cardAnimator.StopPlayback();
		cardAnimator.playbackTime = 0f;
		cardAnimator.Play(MotherGoose.Animation.Animator.STATE_CARD_COLLECTED);
		// CollectCard plays the shine and turns off the collectible look on the main face only.
		this.UICards[0].CollectCard();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDiscardAbility(Action<UICard> onComplete)
	{
		if (this.HeroDidDiscardAbility)
		{
			return;
		}
		Animator cardAnimator = this.UICards[0].cardRenderer.GetComponent<Animator>();
		cardAnimator.StopPlayback();
		cardAnimator.playbackTime = 0f;
		cardAnimator.Play(MotherGoose.Animation.Animator.STATE_CARD_DISCARD_ABILITY);
		foreach (UICardAesthetics cardAesthetics in this.UICards)
		{
			cardAesthetics.textDiscardAbility.gameObject.SetActive(false);
			cardAesthetics.textDiscardAbility_Localized.gameObject.SetActive(false);
			cardAesthetics.ammoHolder.gameObject.SetActive(false);
			cardAesthetics.textDiscardAmmo.gameObject.SetActive(false);
		}
		// The flag is set before the delay, so calls that arrive during the 0.5 s wait and the rip
		// are already blocked.
		this._heroDidDiscardAbility = true;
		// The delay is started through CoroutineHandler.Start, not this component's
		// StartCoroutine; after 0.5 s the main face rips, and onComplete receives this card from
		// the rip's callback.
		CoroutineHandler.Start(DelayAction(0.5f, delegate
		{
			this.UICards[0].Rip(delegate
			{
				if (onComplete != null)
				{
					onComplete(this);
				}
			});
		}));

		IEnumerator DelayAction(float t, Action a)
		{
			yield return new WaitForSeconds(t);
			if (a != null)
			{
				a();
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetTargetTransform(Transform t)
	{
		this.positionSpring.SetTarget(t.position, true);
		// Rotation is held as Euler angles; Update rebuilds it with Quaternion.Euler.
		this.rotationSpring.SetTarget(t.rotation.eulerAngles, true);
		this.scaleSpring.SetTarget(t.localScale, true);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetTargetTransform(Vector3 position, Quaternion rotation, Vector3 localScale)
	{
		this.positionSpring.SetTarget(position, true);
		this.rotationSpring.SetTarget(rotation.eulerAngles, true);
		this.scaleSpring.SetTarget(localScale, true);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ForceSpringTargets()
	{
		// Snapping only happens while the component is active and enabled; otherwise the springs
		// keep their values.
		if (base.isActiveAndEnabled)
		{
			this.positionSpring.jump = this.positionSpring.target;
			this.rotationSpring.jump = this.rotationSpring.target;
			this.scaleSpring.jump = this.scaleSpring.target;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetCollectible(bool collectible)
	{
		for (int i = 0; i < this.UICards.Length; i++)
		{
			this.UICards[i].SetCollectible(collectible);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
		// For a screen-space card in hand, the targets follow the card controller's
		// cardParentTransform. _startLocalPosition is turned into world space through it and
		// _startRotation is added to its Euler angles, so the card moves with that parent.
		if (!this.isWorldSpaceCard && this._inHand)
		{
			this.positionSpring.SetTarget((WorldManagerComponent.gameplayController.cardController as GameplayControllerCard).cardParentTransform.TransformPoint(this._startLocalPosition), true);
			this.rotationSpring.SetTarget(((GameplayControllerCard)WorldManagerComponent.gameplayController.cardController).cardParentTransform.rotation.eulerAngles + this._startRotation, true);
		}
		// Position strength is forced to 15 every frame, whatever it was set to elsewhere.
		this.positionSpring.strength = 15f;
		this.positionSpring.Update(false);
		this.rotationSpring.Update(false);
		this.scaleSpring.Update(false);
		// Spring outputs are written straight to the transform each frame.
		base.transform.position = this.positionSpring.jump;
		base.transform.rotation = Quaternion.Euler(this.rotationSpring.jump);
		base.transform.localScale = this.scaleSpring.jump;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static UICard()
	{
		// Shader property ids are looked up once for the class and shared with UICardAesthetics.
		UICard._IDTexture = Shader.PropertyToID("_MainTex");
		UICard._IDTint = Shader.PropertyToID("_Tint");
		UICard._IDAmmo = Shader.PropertyToID("_Ammo");
		UICard._IDActive = Shader.PropertyToID("_ActiveTexture");
		UICard._IDFlash = Shader.PropertyToID("_FlashStrength");
		UICard._IDRip = Shader.PropertyToID("_RipStrength");
		UICard._IDDissolve = Shader.PropertyToID("_DissolveStrength");
		UICard._IDCollectible = Shader.PropertyToID("_IsCollectible");
		UICard._IDColorMask = Shader.PropertyToID("_ColorMask");
	}

	public UICardAesthetics[] UICards;

	public SpringVector3 positionSpring = new SpringVector3();

	public SpringVector3 rotationSpring = new SpringVector3();

	public SpringVector3 scaleSpring = new SpringVector3();

	public bool isWorldSpaceCard;

	public Animator AbilityButtonAnimator;

	public float amplifyOffsetMax;

	public float amplifyOffsetMaxA;

	public float amplifyOffsetMaxB;

	public int currentCardIndex;

	public UnityEngine.UI.RawImage renderTextureImage;

	public UnityEngine.UI.RawImage defaultBGImage;

	public Texture defaultBGTex
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return this.defaultBGImage.texture;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			this.defaultBGImage.texture = value;
		}
	}

	public Animator AbilityButtonStaticAnimator;

	public Transform currentTransform
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return base.transform;
		}
	}

	public bool _inHand;

	/// <summary>
	/// Set only by OnDiscardAbility and never cleared in this class.
	/// </summary>
	public bool _heroDidDiscardAbility;

	public GameObject cardBG;

	public GameObject cardShadowcaster;

	public bool hideBG;

	public bool forceHideShadowcaster;

	public static int _IDTexture;

	public static int _IDTint;

	public static int _IDAmmo;

	public static int _IDActive;

	public static int _IDFlash;

	public static int _IDRip;

	public static int _IDDissolve;

	public static int _IDCollectible;

	public static int _IDColorMask;

	public PlayerCardData _cardData;

	public PlayerCard _playerCard;

	public Vector3 _startLocalPosition = Vector3.zero;

	public Vector3 _startRotation = Vector3.zero;

	/// <summary>
	/// Starts at -1 and is changed by SetCardRank and SetCard.
	/// </summary>
	public int _currentRank = -1;
}
