/*
 * Full-screen overlay that shows a picked-up card's picture.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullScreenIndicator : MonoBehaviour
{
    public RawImage cardImage;
    /// <summary>
    /// The last card passed to ShowCardSprite, kept even when it could not be drawn.
    /// </summary>
    public PlayerCardData shownCard;

    public void ShowCardSprite(PlayerCardData data)
    {
        shownCard = data;
        // Both must exist; otherwise the image keeps its previous texture and visibility.
        if (cardImage && data)
        {
            cardImage.texture = data.cardDesignTexture;
            cardImage.gameObject.SetActive(true);
        }
    }
}
