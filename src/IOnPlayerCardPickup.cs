/*
 * Implemented by components that play an animation when the player picks up a card; the callback
 * shows the picked card.
 */
using System;

public interface IOnPlayerCardPickup
{
    void OnCardPickupAnimation(Action onShowCard);
}
