/*
 * The menu's player: the card the player has selected (equipped) for play, and their money (the save's).
 */
using UnityEngine;

public class MenuPlayer : MonoBehaviour
{
    public PlayerCardData _selectedCard;

    public void SetSelectedCard(PlayerCardData card)
    {
        _selectedCard = card;
    }

    public int GetMoney()
    {
        return GameDataManager.saveData._money;
    }
}
