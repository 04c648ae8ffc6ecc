/*
 * The game's data tables as a scene holds them: actors, player cards, items, characters and
 * levels, and whether this build runs as a demo. PlayerHasItem tells whether the player owns the
 * item of that name.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataManager : MonoBehaviour
{
    public static DataManager instance;

    public List<ActorData> _actorData;
    public List<PlayerCardData> _playerCards;
    public List<ItemData> _itemData;
    public List<CharacterData> _characterData;
    public List<LevelData> _levelData;
    public DemoState _currentDemoState = DemoState.None;

    private void Awake()
    {
        instance = this;
    }

    public int GetPlayerCardIndex(PlayerCardData card)
    {
        return _playerCards.IndexOf(card);
    }

    public bool PlayerHasItem(Items item)
    {
        return _itemData.Exists(x => x.name == item.ToString() && x.IsPlayerOwned());
    }
}
