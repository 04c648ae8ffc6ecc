/*
 * The card that shows the primary item of a showcase: a card template whose visuals are told
 * to redraw once its card data changes.
 */
using UnityEngine;

namespace eToile.Cards
{
    public class ItemPrimaryCard : MonoBehaviour
    {
        public static ItemPrimaryCard instance;
        public PlayerCard _template;

        public void Awake()
        {
            instance = this;
        }

        // Tells the card's visuals that its card data changed, so they redraw it.
        public void UpdateAppearance()
        {
            SendMessage("OnCardDataChanged", _template, SendMessageOptions.DontRequireReceiver);
        }
    }
}
