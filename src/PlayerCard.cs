/*
 * A runtime card that pairs a PlayerCardData with its own ammo, rank, overheat and quantity. The
 * three-argument constructor marks it initialized, while the parameterless one leaves
 * _isInitialized false and data null until it is set.
 */
using UnityEngine;

public class PlayerCard
{
    public PlayerCardData data;
    public int currentAmmo;

    public int rank;
    public float overheatAmount;

    public bool _isInitialized;

    public bool bottomless;
    public bool isExhausted;
    /// <summary>
    /// quantity starts at 1 under either constructor, so a new card counts as one copy.
    /// </summary>
    public int quantity = 1;

    public const string Elevate = "ELEVATE";
    public const string Purify = "PURIFY";
    public const string Godspeed = "GODSPEED";

    public PlayerCard()
    {
    }

    public PlayerCard(PlayerCardData newData, int ammo, bool isBottomless)
    {
        data = newData;
        currentAmmo = ammo;
        bottomless = isBottomless;
        _isInitialized = true;
    }

    public PlayerCardData GetData()
    {
        return data;
    }

    // The card as the object that shows it: SetCardDataInstance swaps the data it shows.
    public PlayerCard _cardObject => this;

    public void SetCardDataInstance(PlayerCardData newData)
    {
        data = newData;
    }
}
