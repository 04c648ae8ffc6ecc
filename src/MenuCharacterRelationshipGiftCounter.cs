/*
 * Shows an actor's gift count from the save, coloured by whether it is zero. The string overload
 * can add one for a gift being given, and the int overload writes only when the count changes.
 */
using UnityEngine;
using TMPro;

public class MenuCharacterRelationshipGiftCounter : MonoBehaviour
{
	public GameObject holder;

	public Animator animator;

	public const string ANIM_ID_SPEND = "SPEND";

	public TextMeshProUGUI countText;

	public Color giftCountTextColorZero;

	public Color giftCountTextColor;

	public int _currentGiftCount;

	public void SetGiftCount(string actorID, bool isGivingGift = false)
	{
		int actorGiftCount = TorvaBexSaveManager.current.GetActorGiftCount(actorID);
		if (isGivingGift)
		{
			actorGiftCount++;
		}
		SetGiftCount(actorGiftCount);
	}

	/// <summary>
	/// _currentGiftCount starts at 0, so a first count of 0 leaves the text and colour as set in
	/// the scene. For example, 0 then 3 writes 3 in giftCountTextColor, and a later 3 writes
	/// nothing.
	/// </summary>
	public void SetGiftCount(int count)
	{
		if (_currentGiftCount != count)
		{
			_currentGiftCount = count;
			countText.text = _currentGiftCount.ToString();
			if (_currentGiftCount > 0)
			{
				countText.color = giftCountTextColor;
			}
			else
			{
				countText.color = giftCountTextColorZero;
			}
		}
	}
}
