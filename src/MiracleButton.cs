/*
 * Forwards a selection to the main menu so it showcases cardToShowcase. Awake replaces animatorRef
 * with the Animator on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiracleButton : MonoBehaviour
{
	public Image cardImage;

	public PlayerCardData cardToShowcase;

	public Animator animatorRef;

	public string mouseOverKey;

	public string clickSFX;

	public string mouseExitSFX;

	public string mouseEnterSFX;

	public void Awake()
	{
		animatorRef = GetComponent<Animator>();
	}

	public void OnMiracleSelected()
	{
		Debug.Log("<color=red>PLAYER CARD DATA: </color>" + cardToShowcase);
		ShowcaseCard(cardToShowcase);
	}

	public void ShowcaseCard(PlayerCardData data)
	{
		MainMenu.Instance().SetItemShowcaseCard(data);
	}
}
