/*
 * One entry in a deck list. SetCardData writes a rich-text summary and the design texture,
 * SetCardAmount shows a count, and the button forwards clicks to onButtonPress through the
 * listener added in Start.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UICardDeck : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		this.button.onClick.AddListener(new UnityAction(this.OnButtonPress));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetCardData(PlayerCardData cd)
	{
		this._cardData = cd;
		// A null card clears the stored data but leaves the text and image as they were.
		if (this._cardData != null)
		{
			this.textCard.supportRichText = true;
			string text = string.Empty;
			if (!string.IsNullOrEmpty(this._cardData.discardAbility.ToString()))
			{
				// Same reformatting as UICard.GetAbilityNameFormatted, so abc_def becomes AbcDef.
				text = Regex.Replace(this._cardData.discardAbility.ToString(), "(?:^|_)(.)", (Match match) => match.Groups[1].Value.ToUpper());
			}
			// The summary is the bold name, the ability, then Ammo as clipSize/clipSize; a clip of
			// 6 gives 6/6.
			this.textCard.text = string.Concat(new string[]
			{
				"<b>",
				this._cardData.cardName,
				"</b>\n",
				string.IsNullOrEmpty(text) ? this._cardData.discardAbility.ToString() : text,
				"\nAmmo : ",
				this._cardData.clipSize.ToString(),
				"/",
				this._cardData.clipSize.ToString()
			});
			this.imageCard.texture = this._cardData.cardDesignTexture;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetCardAmount(int amount)
	{
		this._cardAmount = amount;
		this.textAmount.text = this._cardAmount.ToString();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnButtonPress()
	{
		if (this.onButtonPress != null)
		{
			this.onButtonPress();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public PlayerCardData GetCardData()
	{
		return this._cardData;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public int GetCardAmount()
	{
		return this._cardAmount;
	}

	public Text textCard;

	public PlayerCardData _cardData;

	public Text textAmount;

	/// <summary>
	/// Stays -1 until SetCardAmount runs.
	/// </summary>
	public int _cardAmount = -1;

	public RawImage imageCard;

	public Button button;

	public Action onButtonPress;
}
