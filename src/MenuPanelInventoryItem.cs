/*
 * Panel that shows either a card's stats or a chosen level with its buy, play and equip buttons.
 * SetCard fills the card panel, rounding damage and range and adding a percent sign to accuracy
 * and durability. SetLevel hides the card panel, swaps the active level button, sets up the buy
 * button from the level's unlock, ownership and price and the player's money, then shows the
 * screen and asks for the level's leaderboard and high scores. OnSetInvisible hides the buttons,
 * releases the level button and clears the current card and level, so GetCard and GetSidequest
 * return null until something is set again.
 */
using eToile;
using TMPro;
using I2.Loc;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuPanelInventoryItem : MenuScreen
{
    public GameObject _cardPanel;
    public TextMeshProUGUI _cardNameText;
    public TextMeshProUGUI _cardDescriptionText;
    public TextMeshProUGUI _statsTextDamage;
    public TextMeshProUGUI _statsTextRate;
    public TextMeshProUGUI _statsTextRange;
    public TextMeshProUGUI _statsTextAccuracy;
    public TextMeshProUGUI _statsTextDurability;
    /// <summary>
    /// Null when nothing is shown; SetCard with null stores null but leaves the card panel as it
    /// was.
    /// </summary>
    public PlayerCardData _currentCard;
    public LevelData _currentLevel;
    public LeaderboardsAndLevelInfo leaderboardsAndLevelInfoRef;

    public Button _buyButton;
    public Button _playButton;
    public TextMeshProUGUI _buyButtonText;

    public Button _equipButton;
    public TextMeshProUGUI _pressToPlayPrompt;
    public AxKLocalizedText _pressToPlayPromptText_Localized;

    /// <summary>
    /// The level button last passed to SetLevel; it gets TransVisible(false, false) when replaced
    /// or when the panel hides.
    /// </summary>
    public MenuButtonHolder activeLevelButton;

    public override void OnSetVisible(bool animate)
    {
        base.OnSetVisible(animate);
    }

    public override void OnSetInvisible(bool animate = false)
    {
        _cardPanel.SetActive(false);

        if (_playButton != null)
        {
            _playButton.gameObject.SetActive(false);
        }

        if (_equipButton != null)
        {
            _equipButton.gameObject.SetActive(false);
        }

        if (_buyButton != null)
        {
            _buyButton.gameObject.SetActive(false);
        }

        if (activeLevelButton != null)
        {
            activeLevelButton.TransVisible(false, false);
            activeLevelButton = null;
        }

        _currentCard = null;
        _currentLevel = null;

        base.OnSetInvisible(animate);
    }

    public void SetCard(PlayerCardData card)
    {
        _currentCard = card;
        if (card != null)
        {
            _cardPanel.SetActive(true);
            _cardNameText.text = card.cardName;
            _cardDescriptionText.text = card.DisplayDescription;

            _statsTextDamage.text = Mathf.RoundToInt(card.Damage).ToString();
            _statsTextRate.text = card.Rate.ToString();
            _statsTextRange.text = Mathf.RoundToInt(card.Range).ToString();
            _statsTextAccuracy.text = card.Accuracy.ToString() + "%";
            _statsTextDurability.text = card.Durability.ToString() + "%";
        }
    }

    public void SetLevel(MenuButtonHolder buttonRef, LevelData level, bool justRequestingScores, bool fromStore = false)
    {
        // The previous button is hidden before the new one is stored, so the earlier one does not
        // stay shown.
        if (activeLevelButton != null)
            activeLevelButton.TransVisible(false, false);

        activeLevelButton = buttonRef;
        _currentLevel = level;
        _cardPanel.SetActive(false);

        if (_buyButton != null)
        {
            // Score requests count as unlocked without evaluating any unlock data.
            bool isLevelUnlocked = justRequestingScores || UnlockData.ContextLevel(level.levelPath).EvaluateBool().value;

            bool isOwned = OwnershipData.ContextLevel(_currentLevel.levelPath).EvaluateBool().value;
            // The buy button can only appear when the level is opened from the store and not just
            // for its scores.
            if (justRequestingScores || fromStore == false)
            {
                _buyButton.gameObject.SetActive(false);
            }
            else
            {
                _buyButton.gameObject.SetActive(!isOwned);

                if (!isOwned)
                {
                    // The evaluated price is both put into the localized text and parsed as an
                    // integer below, so it must be a plain integer string or int.Parse throws.
                    string priceString = ExpressionEvaluatorUtility.EvaluateRawForLocUsage(_currentLevel.levelCost);

                    AxKLocalizedText buyButtonTextLocalized = _buyButtonText.GetComponent<AxKLocalizedText>();
                    buyButtonTextLocalized.variables.rawVariables["price"] = priceString;
                    buyButtonTextLocalized.variables.rawVariables["icon"] = _currentLevel.cardData.icon;
                    buyButtonTextLocalized.Localize();

                    // Buying stays disabled until a save file has loaded; after that, too little
                    // money shows the Too Expensive text, and otherwise the button works only for
                    // unlocked levels.
                    if (SaveLoadController.Context().GetBool("isSaveFileLoaded", false).value == false)
                    {
                        _buyButton.interactable = false;
                    }
                    else if (PlayerInventory.Instance.money < int.Parse(priceString))
                    {
                        _buyButton.interactable = false;
                        _buyButtonText.text = "Too Expensive";
                        // Lets the longer text shrink to 65% of the current font size, e.g. 40
                        // gives a minimum of 26.
                        _buyButtonText.fontSizeMin = _buyButtonText.fontSize * 0.65f;
                    }
                    else
                    {
                        _buyButton.interactable = isLevelUnlocked;
                    }

                    _pressToPlayPrompt.gameObject.SetActive(false);
                }
                else
                {
                    // An owned level shows the press-to-play prompt instead of the buy button.
                    _buyButton.gameObject.SetActive(false);
                    _pressToPlayPrompt.gameObject.SetActive(true);
                }
            }
        }

        if (_playButton != null)
        {
            // The play button shows only for score requests.
            _playButton.gameObject.SetActive(justRequestingScores);
        }

        if (_equipButton != null)
        {
            _equipButton.gameObject.SetActive(false);
        }

        SetVisible(true, false);

        // The leaderboard and the high-score screen both receive the same level after the screen
        // is made visible.
        LeaderboardsMenu.GetLeaderboard(_currentLevel, false, LeaderboardParticipantShown.Player, this.leaderboardsAndLevelInfoRef, justRequestingScores);

        MenuScreenManager.Instance.screenHighScores.GetComponent<MenuScreenHighScores>().SetLevel(level);
    }

    public LevelData GetSidequest()
    {
        return _currentLevel;
    }

    public PlayerCardData GetCard()
    {
        return _currentCard;
    }
}
