/*
 * Scene singleton for the main gameplay HUD: holds the equipped card it shows and whether it is
 * up to date with the player's cards.
 */
using UnityEngine;

public class MainUI : MonoBehaviour
{
    public static MainUI i;

    public bool updated;
    public PlayerCard equippedCard;

    public void Awake()
    {
        i = this;
    }

    public void SetEquippedCard(PlayerCard card)
    {
        equippedCard = card;
        updated = true;
    }
}
