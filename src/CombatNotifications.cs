/*
 * Scene singleton that reports combat events to the player as log notices: a new card equipped
 * over another, and a cursed deck.
 */
using UnityEngine;

public class CombatNotifications : MonoBehaviour
{
    public static CombatNotifications i;

    public string lastNotification;

    public void Awake()
    {
        i = this;
    }

    public void NotifyEquip(PlayerCardData newCard, PlayerCardData previousCard)
    {
        Notify("Equipped " + newCard.cardName + " (was " + previousCard.cardName + ")");
    }

    public void NotifyCurse()
    {
        Notify("Deck cursed");
    }

    public void Notify(string text)
    {
        lastNotification = text;
        Debug.Log("[CombatNotifications] " + text);
    }
}
