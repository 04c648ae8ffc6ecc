/*
 * Scene singleton holding the player's card deck for the HUD.
 */
using UnityEngine;

public class Manager_Cards : MonoBehaviour
{
    public static Manager_Cards instance;

    // The deck of the player in the level, once MechController has started; else the one set here.
    public PlayerCardDeck playerDeck
    {
        get { return RM.mechController != null ? RM.mechController.deck : _playerDeck; }
        set { _playerDeck = value; }
    }
    PlayerCardDeck _playerDeck;

    public void Awake()
    {
        instance = this;
    }
}
