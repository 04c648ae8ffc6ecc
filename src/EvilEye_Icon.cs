/*
 * Eye sprites and the UI Image that shows one of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class EvilEye_Icon : MonoBehaviour 
{
	public Sprite[] eyeSprites;
	public Image eyeImage;

	// Shows the eye sprite of the bar's kind: none, level or relationship, in that order.
	public void SetLockGenreIcon(InsightXpBar.InsightXpBarType barType)
	{
		int index = barType == InsightXpBar.InsightXpBarType.Level ? 1 : barType == InsightXpBar.InsightXpBarType.Relationship ? 2 : 0;
		if (index < eyeSprites.Length)
		{
			eyeImage.sprite = eyeSprites[index];
		}
	}
}
