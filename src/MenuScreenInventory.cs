/*
 * Builds and runs the inventory, store and sidequest store lists. Setup sorts DataManager's card
 * and item lists in place, creates one button per entry the current mode allows, adds shadowed
 * placeholder buttons for locked entries and wires every click to OnClickButton. OnClickButton
 * matches the button title against card names and then item names to drive the equip button, the
 * buy button and the money colour. It also remembers the button, so OnPressButtonEquip and
 * OnPressBuyButton act on the same entry. The mode decides both what Setup lists and which buttons
 * OnClickButton enables.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuScreenInventory : MenuScreen
{
    #region Origin - MODE - Inventory/Store/SidequestStore
    /// <summary>
    /// Setup handles Inventory and SidequestStore separately; every other value, including Buying,
    /// Selling and Equipping, builds the store list.
    /// </summary>
    public enum Mode
    {
        Inventory,
        Store, 
        SidequestStore,
        Buying,
        Selling,
        Equipping
    }

    public Mode _currentMode;
    #endregion

    #region Origin - Menu Button GameObjects
    /// <summary>
    /// Both templates are cloned under _menuButtonHolderParent and switched on for each entry; the
    /// sidequest template is used only for sidequest store rows.
    /// </summary>
    public MenuButtonInventoryItem _itemButtonTemplate;
    public MenuButtonInventoryItem _itemButtonSidequestTemplate;
    /// <summary>
    /// Filled by Setup in creation order and emptied by ResetButtons.
    /// </summary>
    public List<MenuButtonInventoryItem> _itemButtons;

    public TextMeshProUGUI _moneyText;
    public TextMeshProUGUI _titleText;

    public GameObject _buyButton;
    public GameObject _equipButton;
    public GameObject _soldOutIndicator;
    public TextMeshProUGUI _equipText;
    public Transform _menuButtonHolderParent;
    /// <summary>
    /// The last clicked button that got past the placeholder check; the equip and buy handlers read
    /// its title.
    /// </summary>
    public MenuButtonInventoryItem _currentButton;
    public MenuPlayer _player;
    #endregion

    public void SetupButton(MenuButtonInventoryItem button, System.Action onClick)
    {
        // Each call adds another listener and nothing here removes earlier ones, so a button set
        // up twice runs its action twice.
        button._button.onClick.AddListener(() => onClick());
    }

    #region Origin - String Constants
    public const string TITLE_INVENTORY = "Inventory";
    public const string TITLE_STORE = "Store";
    public const string TITLE_SIDEQUEST = "Sidequests";
    #endregion

    #region Origin - Setup
    /// <summary>
    /// Called by MenuManager.cs when MenuScreenInventory is first setup
    /// </summary>
    public void Setup()
    {
        // Only the list is replaced here; old button objects under the holder stay until
        // ResetButtons destroys them.
        _itemButtons = new List<MenuButtonInventoryItem>();

        #region Inventory
        if (_currentMode == Mode.Inventory)
        {
            // Setup playercards
            List<PlayerCardData> playerCards = DataManager.instance._playerCards;
            // Sorts DataManager's own list in place, so the new order is seen wherever that list
            // is used. Unlocked cards come first, ordered by name; two locked cards compare as
            // equal.
            playerCards.Sort((PlayerCardData x, PlayerCardData y) =>

            {
                bool xUnlocked = x.GetUnlocked();
                bool yUnlocked = y.GetUnlocked();

                if (!xUnlocked && !yUnlocked)
                    return 0;

                if (xUnlocked && !yUnlocked)
                    return -1;

                if (!xUnlocked && yUnlocked)
                    return 1;

                return string.Compare(x.cardName, y.cardName);
            });

            foreach (PlayerCardData playerCard in playerCards)
            {
                if (playerCard.GetUnlocked())
                {
                    // The lambda below captures this iteration's button variable, so each click
                    // passes its own button.
                    MenuButtonInventoryItem button = Instantiate(_itemButtonTemplate, _menuButtonHolderParent);
                    button.gameObject.SetActive(true);
                    button._title = playerCard.cardName;
                    button._descrption = playerCard.cardDescription;
                    button.isSidequest = false;

                    button.SetIconImage(playerCard.cardSprite);
                    button.SetCard(playerCard, _currentMode);

                    // Add to list
                    _itemButtons.Add(button);

                    // Setup callback
                    SetupButton(button, () =>
                    {
                        OnClickButton(button);
                    });

                    // Because each new button is clicked at once, after Setup _currentButton is
                    // the last created button whose title is not the card placeholder title.
                    OnClickButton(button);
                }
            }

            // Setup Items
            List<ItemData> itemData = DataManager.instance._itemData;
            // Items use the same order: unlocked first, sorted by _name.
            itemData.Sort((ItemData x, ItemData y) =>

            {
                bool xUnlocked = x.GetUnlocked();
                bool yUnlocked = y.GetUnlocked();

                if (!xUnlocked && !yUnlocked)
                    return 0;

                if (xUnlocked && !yUnlocked)
                    return -1;

                if (!xUnlocked && yUnlocked)
                    return 1;

                return string.Compare(x._name, y._name);
            });

            foreach (ItemData item in itemData)
            {
                if (item.GetUnlocked())
                {
                    MenuButtonInventoryItem button = Instantiate(_itemButtonTemplate, _menuButtonHolderParent);
                    button.gameObject.SetActive(true);
                    button._title = item._name;
                    button._descrption = item._description;
                    button.isSidequest = false;

                    button.SetIconImage(item._sprite);

                    // Add to list
                    _itemButtons.Add(button);

                    // Setup callback
                    SetupButton(button, () =>
                    {
                        OnClickButton(button);
                    });

                    OnClickButton(button);
                }
            }
        }
        #endregion
        #region Sidequest
        else if (_currentMode == Mode.SidequestStore)
        {
            // Query gamestatus to grab any unlocked sidequests
            GameProgress.GameStatus gameStatus = GameProgress.instance.gameStatus;

            List<LevelData> unlockedSidequests = new List<LevelData>();

            // For each sidequest solution item, every levelStatus key equal to its group's name
            // adds the currently shared level, so that level can appear once for each matching
            // item.
            for (int i = 0; i < DataManager.instance._itemData.Count; ++i)
            {
                if (DataManager.instance._itemData[i]._sidequestSolution)
                {
                    foreach (KeyValuePair<string, string> kvp in gameStatus.levelStatus)
                    {
                        if (kvp.Key == DataManager.instance._itemData[i]._sidequestSolutionGroup.ToString())
                        {
                            unlockedSidequests.Add((LevelData)SharedData.instance.sharedLevel);
                        }
                    }
                }
            }

            // Setup Items
            List<ItemData> itemData = DataManager.instance._itemData;
            // Here solved items sort after unsolved ones, and only solved items are ordered by
            // name.
            itemData.Sort((ItemData x, ItemData y) =>
            {
                bool xUnlocked = x.GetSolved();
                bool yUnlocked = y.GetSolved();

                if (!xUnlocked && !yUnlocked)
                    return 0;

                if (xUnlocked && !yUnlocked)
                    return 1;

                if (!xUnlocked && yUnlocked)
                    return -1;

                return string.Compare(x._name, y._name);
            });

            foreach (ItemData item in itemData)
            {
                if (item._sidequestSolution)
                {
                    foreach (LevelData level in unlockedSidequests)
                    {
                        if (_currentMode != Mode.Inventory)
                        {
                            if (!item.GetSolved() && item.GetUnlocked())
                            { 
                                // A row is made only for an unlocked, unsolved item whose group
                                // matches the shared level's group while that level holds an
                                // AcePlus medal, and one row is made for each entry in
                                // unlockedSidequests. The levelMedals lookup needs an entry under
                                // the level's name.
                                if (GameProgress.instance.gameStatus.levelMedals[SharedData.instance.sharedLevel.name] == LevelEndMedalThresholds.AcePlus
                                    && ((LevelData)SharedData.instance.sharedLevel)._sidequestGroup == item._sidequestSolutionGroup)
                                {
                                    MenuButtonInventoryItem button = Instantiate(_itemButtonSidequestTemplate, _menuButtonHolderParent);
                                    button.gameObject.SetActive(true);
                                    button._title = item._name;

                                    // strip out placeholder text
                                    string rewardWithoutPlaceholder = item._reward.Split(']')[1];

                                    // Needs _reward to contain a ']'; only the text between the
                                    // first and any second ']' follows the level name, e.g. '[x]
                                    // Gain a key' gives ' Gain a key'.
                                    button._descrption = "[" + level.levelDisplayName + "]\n" + rewardWithoutPlaceholder;

                                    button.isSidequest = true;

                                    button.SetIconImage(item._sprite);

                                    // Add to list
                                    _itemButtons.Add(button);

                                    // Setup callback
                                    SetupButton(button, () =>
                                    {
                                        OnClickButton(button);
                                    });

                                    OnClickButton(button);
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region Store
        else
        {
            // Setup Items
            List<ItemData> itemData = DataManager.instance._itemData;
            // The store order is the reverse of the inventory's: locked items first, and only
            // unlocked ones sorted by name.
            itemData.Sort((ItemData x, ItemData y) =>
            {
                bool xUnlocked = x.GetUnlocked();
                bool yUnlocked = y.GetUnlocked();

                if (!xUnlocked && !yUnlocked)
                    return 0;

                if (xUnlocked && !yUnlocked)
                    return 1;

                if (!xUnlocked && yUnlocked)
                    return -1;

                return string.Compare(x._name, y._name);
            });

            bool shouldShowItem;
            foreach (ItemData item in itemData)
            {
                shouldShowItem = false;

                // Sidequest solutions never appear in the store list; other items still need
                // ShouldShowInStore to be true.
                if (!item._sidequestSolution)
                    shouldShowItem = true;

                if (shouldShowItem)
                {
                    if (item.ShouldShowInStore())
                    {
                        MenuButtonInventoryItem button = Instantiate(_itemButtonTemplate, _menuButtonHolderParent);
                        button.gameObject.SetActive(true);
                        button._title = item._name;
                        button._descrption = item._description;
                        button.isSidequest = false;

                        button.SetIconImage(item._sprite);

                        // Add to list
                        _itemButtons.Add(button);

                        // Setup callback
                        SetupButton(button, () =>
                        {
                            OnClickButton(button);
                        });

                        OnClickButton(button);
                    }
                }
            }
        }
        #endregion
        #region Origin - Placeholder Items
        // placeholders
        for (int i = 0; i < DataManager.instance._playerCards.Count; ++i)
        {
            // Runs in every mode: each locked card gets a '???' row with a shadowed icon, which
            // OnClickButton ignores.
            PlayerCardData playerCard = DataManager.instance._playerCards[i];
            {
                if (!playerCard.GetUnlocked())
                {
                    MenuButtonInventoryItem button = Instantiate(_itemButtonTemplate, _menuButtonHolderParent);
                    button.gameObject.SetActive(true);
                    button._title = "???";
                    button._descrption = "This is still a mystery!";
                    button.isSidequest = false;

                    button.SetIconImage(playerCard.cardSprite);
                    button.SetIconImageShadow();

                    // Add to list
                    _itemButtons.Add(button);

                    // Setup callback
                    SetupButton(button, () =>
                    {
                        OnClickButton(button);
                    });

                    OnClickButton(button);
                }
            }
        }

        // Placeholder sidequests
        for (int i = 0; i < DataManager.instance._itemData.Count; ++i)
        {
            // Locked sidequest solution items get placeholders only in Inventory mode: characters
            // as '? Character ?', food and level unlocks as '? Item ?', and other types none.
            // These titles only reach an entry if a card or item has that exact name, so a click
            // normally stops at OnClickButton's lookups.
            ItemData item = DataManager.instance._itemData[i];

            if (item._sidequestSolution)
            {
                if (!item.GetUnlocked())
                {
                    if (_currentMode == Mode.Inventory)
                    {
                        #region Placeholder: Character
                        if (item._type == ItemType.Character)
                        {
                            MenuButtonInventoryItem button = Instantiate(_itemButtonTemplate, _menuButtonHolderParent);
                            button.gameObject.SetActive(true);
                            button._title = "? Character ?";
                            button._descrption = "A mysterious new character, you just have to unlock it!";
                            button.isSidequest = false;

                            button.SetIconImage(item._sprite);
                            button.SetIconImageShadow();

                            // Add to list
                            _itemButtons.Add(button);

                            // Setup callback
                            SetupButton(button, () =>
                            {
                                OnClickButton(button);
                            });

                            OnClickButton(button);
                        }
                        #endregion
                        #region Placeholder: Other
                        else if (item._type == ItemType.Food || item._type == ItemType.LevelUnlock)
                        {
                            MenuButtonInventoryItem button = Instantiate(_itemButtonTemplate, _menuButtonHolderParent);
                            button.gameObject.SetActive(true);
                            button._title = "? Item ?";
                            button._descrption = "A mysterious crystal that is not yet unlocked!";
                            button.isSidequest = false;

                            button.SetIconImage(item._sprite);
                            button.SetIconImageShadow();

                            // Add to list
                            _itemButtons.Add(button);

                            // Setup callback
                            SetupButton(button, () =>
                            {
                                OnClickButton(button);
                            });

                            OnClickButton(button);
                        }
                        #endregion
                    }
                    else
                        continue;
                }
            }
        }
        #endregion



    }

    public void OnClickButton(MenuButtonInventoryItem b)
    {
        // Only card placeholders use this title; returning here keeps _currentButton on the
        // previous selection.
        if(b._title.ToUpper() == "???") // the placeholders' title
        {
            return;
        }

        // Cache current button in data
        _currentButton = b;

        // Attempt to find player card under name
        PlayerCardData playerCard = DataManager.instance._playerCards.Find(x => x.cardName == b._title);

        // Titles are the lookup key and cards are tried first, so a card and an item with the same
        // name resolve to the card.
        if (playerCard != null)
        {
            // Set selected card
            _player.SetSelectedCard(playerCard);

            // Update equip button (player may not have this card unlocked)
            if (_currentMode == Mode.Inventory)
            {
                _equipButton.SetActive(playerCard.GetUnlocked());
                // The card the player has selected shows a disabled 'Equipped' button; any other
                // unlocked card can be equipped.
                _equipText.text = (playerCard == _player._selectedCard) ? "Equipped" : "Equip";
                _equipButton.GetComponent<Button>().interactable = (playerCard != _player._selectedCard);
            }
            else
                _equipButton.SetActive(false);

            // update buy button
            _buyButton.SetActive(false);
            _moneyText.text = _player.GetMoney().ToString();

            Button button = _buyButton.GetComponent<Button>();
            // Cards are never bought, so the buy button is hidden and stripped of its listeners
            // before returning.
            button.onClick.RemoveAllListeners();

            return;
        }

        // Attempt to find item under name
        ItemData itemData = DataManager.instance._itemData.Find(x => x._name == b._title);

        if (itemData == null)
            return;

        // Update equip button is player has the item
        if (_currentMode == Mode.Inventory)
        {
            // Only purchased cards, animator overrides, characters and cutscenes can be equipped
            // from the inventory.
            _equipButton.SetActive(itemData.GetPurchased() && (itemData._type == ItemType.PlayerCard || itemData._type == ItemType.AnimatorOverride || itemData._type == ItemType.Character || itemData._type == ItemType.Cutscene));
            _equipText.text = (itemData.IsItemEquipped()) ? "Unequip" : "Equip";
        } else
            _equipButton.SetActive(false);

        // update buy button
        _buyButton.SetActive(_currentMode != Mode.Inventory);
        // True when the item cannot be bought: already purchased, already owned, or costing more
        // than the player has. For example, a cost of 500 with 300 money turns the money text red.
        bool price = itemData.GetPurchased() || itemData.IsPlayerOwned() || _player.GetMoney() < itemData._cost;
        _buyButton.GetComponent<Button>().interactable = !itemData.GetPurchased();
        _moneyText.text = _player.GetMoney().ToString();
        _moneyText.color = (price) ? Color.red : Color.white; // red when it can't be bought

        Button button2 = _buyButton.GetComponent<Button>();
        // Listeners are cleared before adding, so repeated clicks leave exactly one buy handler.
        button2.onClick.RemoveAllListeners();
        button2.onClick.AddListener(() => OnPressBuyButton());

        // hide the btn for sidequest solution if you don't have 5 aces
        if(itemData._sidequestSolution && (itemData._sidequestSolutionGroup == (SidequestGroup)0
            || itemData._sidequestSolutionGroup == (SidequestGroup)1
            || itemData._sidequestSolutionGroup == (SidequestGroup)2
            || itemData._sidequestSolutionGroup == (SidequestGroup)3
            || itemData._sidequestSolutionGroup == (SidequestGroup)4))
        {
            // The checks from here on run in order, and each may override the buy button state set
            // above. Sidequest solutions in these five groups hide it; for other items in
            // Inventory mode the else branch shows it again, undoing the earlier hide.
            _buyButton.SetActive(false);
        }
        else if (_currentMode == Mode.Inventory)
        {
            _buyButton.SetActive(true);
        }

        // hide the btns if you've already equipped the item (i.e. it's unpurchaseable)
        if (itemData.IsPlayerOwned() && (itemData._type == ItemType.PlayerCard || itemData._type == ItemType.AnimatorOverride || itemData._type == ItemType.Character))
        {
            // Owned cards, animator overrides and characters are not offered again.
            _buyButton.SetActive(false);
        }

        // permanently hide the btn if it's a demo-state if it hasn't been purchased
        if(DataManager.instance._currentDemoState != DemoState.None 
            && itemData._type != ItemType.Character 
            && itemData.IsPlayerOwned() == false
            && itemData.GetPurchased() == false)
        {
            // In any demo state, items that are not characters and have been neither owned nor
            // purchased cannot be bought; this check runs last, so it wins over all the earlier
            // ones.
            _buyButton.SetActive(false);
        }
    }

    /// <summary>
    /// Relies on OnClickButton having set _currentButton. Cards are equipped directly. For items,
    /// every character's item is unequipped first, then the chosen item's equipped state decides
    /// whether it is equipped or unequipped.
    /// </summary>
    public void OnPressButtonEquip()
    {
        // Check if card
        if (_currentButton._title != "???")
        {
            PlayerCardData playerCard = DataManager.instance._playerCards.Find(x => x.cardName == _currentButton._title);
            if (playerCard != null)
            {
                GameManager.Instance.PlayerEquipCard(playerCard);
            }
            else
            {
                // unequip everything, then equip it
                ItemData itemData = DataManager.instance._itemData.Find(x => x._name == _currentButton._title);

                // placeholder
                if (itemData == null)
                    return;

                // Characters without an item are skipped; player characters and the others go
                // through different unequip calls.
                foreach (CharacterData data in DataManager.instance._characterData)
                {
                    if (data._item == null)
                        continue;

                    if (data._isPlayer)
                    {
                        GameManager.Instance.PlayerUnEquip(data._item);
                    }
                    else
                    {
                        GameManager.Instance.CharacterUnEquip(data._item);
                    }
                }

                // Equip/unequip item
                if (!itemData.IsItemEquipped())
                    GameManager.Instance.PlayerEquip(itemData);
                else
                    GameManager.Instance.PlayerUnEquip(itemData);
            }

            // Re-running the click handler refreshes the Equip or Unequip label after the change.
            OnClickButton(_currentButton);
        }
    }
    #endregion

    /// <summary>
    /// Cards cannot be bought and unknown titles do nothing. A sidequest solution is bought only
    /// once GetUnlockedSidequest reports true; otherwise the menu moves to the Select screen. Every
    /// purchase reloads the inventory.
    /// </summary>
    public void OnPressBuyButton()
    {
        // Check if card
        PlayerCardData playerCard = DataManager.instance._playerCards.Find(x => x.cardName == _currentButton._title);

        if (playerCard != null)
            return;

        // Attempt to find item under name
        ItemData itemData = DataManager.instance._itemData.Find(x => x._name == _currentButton._title);

        if (itemData == null || playerCard != null)
            return;

        // check if it is a sidequest
        if(itemData._sidequestSolution)
        {
            if (GameProgress.instance.GetUnlockedSidequest())
            {
                GameManager.Instance.BuyItem(itemData);
                MenuManager.instance.ReloadInventory();
            }
            else
            {
                MenuManager.instance.ChangeScreen(MenuManager.Screens.Select, false, false);
            }
        }
        else
        {
            GameManager.Instance.BuyItem(itemData);
            MenuManager.instance.ReloadInventory();
        }
    }

    public void ResetButtons()
    {
        // The count is read first, and the indices stay valid during the loop because Destroy
        // removes objects only at the end of the frame.
        int count = _menuButtonHolderParent.childCount;
        for (int i = 0; i < count; ++i)
        {
            GameObject go = _menuButtonHolderParent.GetChild(i).gameObject;
            Destroy(go);
        }

        _itemButtons.Clear();
    }

    public override void OnSetVisible(bool animate)
    {
        base.OnSetVisible(animate);

        // Update money
        _moneyText.text = _player.GetMoney().ToString();
        // Only Store gets its own title; SidequestStore and the Buying, Selling and Equipping
        // modes all show the sidequest title.
        if (_currentMode == Mode.Inventory)
        {
            _titleText.text = TITLE_INVENTORY;
            _titleText.text = TITLE_INVENTORY;
        }
        else if (_currentMode == Mode.Store)
        {
            _titleText.text = TITLE_STORE;
            _titleText.text = TITLE_STORE;
        }
        else
        {
            _titleText.text = TITLE_SIDEQUEST;
            _titleText.text = TITLE_SIDEQUEST;
        }
    }

    /// <summary>
    /// Empty override: the base class's invisible handling does not run for this screen.
    /// </summary>
    public override void OnSetInvisible(bool animate)
    {

    }
}
