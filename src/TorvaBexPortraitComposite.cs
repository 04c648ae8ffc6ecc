/*
 * One layer of a composite portrait: SetActorSprite shows the actor's sprite on it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TorvaBexPortraitComposite : MonoBehaviour
{
	public Image image;

	public void SetActorSprite(Sprite sprite)
	{
		image.sprite = sprite;
	}
}
