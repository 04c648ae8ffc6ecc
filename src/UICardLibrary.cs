/*
 * A library list entry that shows only the card's name; the button field is not used here.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class UICardLibrary : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetCardData(PlayerCardData cd)
	{
		this.textCard.text = cd.cardName;
	}

	public Text textCard;

	public Button button;
}
