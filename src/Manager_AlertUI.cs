/*
 * Scene singleton for the HUD's alerts about the equipped card: shows the card's ammo status.
 */
using UnityEngine;

public class Manager_AlertUI : MonoBehaviour
{
    public static Manager_AlertUI instance;

    public TMPro.TextMeshPro statusText;
    public PlayerCard statusCard;

    public void Awake()
    {
        instance = this;
    }

    public void SetCardStatus(PlayerCard card)
    {
        statusCard = card;
        if (statusText != null && card != null && card.data != null)
            statusText.text = card.data.cardName + " " + card.currentAmmo;
    }
}
