/*
 * Unity UI component for a deck screen with two panels. One shows a deck chosen through a
 * dropdown, with a card count label. The other shows library cards in pages, with a page label.
 * Each panel pairs a UICardDeck template with a list of spawned entries and an index field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIDeckbuilder : MonoBehaviour
{

    public Dropdown dropdownDeck;
    public Transform panelDeckCards;
    public UICardDeck cardDeckTemplate;
    public Text textDeckCardCount;
    public List<UICardDeck> cardDeckList;
    /// <summary>
    /// Public, so Unity serializes it; the 0 here is only the default for a newly added component.
    /// </summary>
    public int _currentDeck = 0;

    /// <summary>
    /// The trailing space keeps the label apart from whatever is written after it.
    /// </summary>
    public const string DECK_COUNT_PREFIX = "Cards: ";


    public Transform panelLibraryCards;
    public UICardDeck cardLibraryTemplate;
    public Text textLibraryPage;
    public List<UICardDeck> cardLibraryList;
    public int _currentLibraryPage = 0;


    /// <summary>
    /// Being const, 8 is fixed at compile time and cannot be tuned in the inspector like the
    /// serialized fields above.
    /// </summary>
    public const int LIBRARY_CARDS_PER_PAGE = 8;
    public const string LIBRARY_PAGE_PREFIX = "Page ";



    /// <summary>
    /// Unity calls Start once, before the component's first Update, and only while the component is
    /// enabled.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Start()
    {
        dropdownDeck.onValueChanged.AddListener(OnDropdownValueChanged);
        UpdateDecksDropdown();
        UpdateCurrentDeck(_currentDeck);
        UpdateCardLibrary();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateDecksDropdown()
    {
        dropdownDeck.ClearOptions();
        List<string> names = new List<string>();
        for (int i = 0; i < CardDatabase.Instance.GetDeckCount(); i++)
            names.Add("Deck " + (i + 1));
        dropdownDeck.AddOptions(names);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateCurrentDeck(int deck)
    {
        _currentDeck = deck;
        ClearUICardList(cardDeckList);
        PlayerCardDeck playerDeck = CardDatabase.Instance.GetDeck(deck);
        if (playerDeck == null)
            return;

        // One entry a card, with how many of it the deck holds; pressing it takes one out
        foreach (PlayerCardData card in playerDeck.deckData)
        {
            UICardDeck entry = cardDeckList.Find(e => e.GetCardData() == card);
            if (entry != null)
            {
                entry.SetCardAmount(entry.GetCardAmount() + 1);
                continue;
            }
            entry = Instantiate(cardDeckTemplate, panelDeckCards);
            entry.gameObject.SetActive(true);
            entry.SetCardData(card);
            entry.SetCardAmount(1);
            entry.onButtonPress = () =>
            {
                CardDatabase.Instance.RemoveCard(_currentDeck, card);
                UpdateCurrentDeck(_currentDeck);
                UpdateCardLibrary();
            };
            cardDeckList.Add(entry);
        }
        textDeckCardCount.text = DECK_COUNT_PREFIX + playerDeck.deckData.Count;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void ClearUICardList(List<UICardDeck> list)
    {
        for (int i = 0; i < list.Count; i++)
            Destroy(list[i].gameObject);
        list.Clear();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateCardLibrary()
    {
        ClearUICardList(cardLibraryList);

        // This page of the library, each card with how many are left for the current deck; pressing one adds it
        List<KeyValuePair<PlayerCardData, int>> cards = new List<KeyValuePair<PlayerCardData, int>>(CardDatabase.Instance.GetAdjustedDeckDB(_currentDeck));
        for (int i = _currentLibraryPage * LIBRARY_CARDS_PER_PAGE; i < cards.Count && i < (_currentLibraryPage + 1) * LIBRARY_CARDS_PER_PAGE; i++)
        {
            PlayerCardData card = cards[i].Key;
            UICardDeck entry = Instantiate(cardLibraryTemplate, panelLibraryCards);
            entry.gameObject.SetActive(true);
            entry.SetCardData(card);
            entry.SetCardAmount(cards[i].Value);
            entry.onButtonPress = () =>
            {
                if (CardDatabase.Instance.AddCard(_currentDeck, card))
                {
                    UpdateCurrentDeck(_currentDeck);
                    UpdateCardLibrary();
                }
            };
            cardLibraryList.Add(entry);
        }
        textLibraryPage.text = LIBRARY_PAGE_PREFIX + (_currentLibraryPage + 1);
    }

    /// <summary>
    /// Its single int parameter fits Dropdown.onValueChanged, which passes the index of the newly
    /// selected option.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnDropdownValueChanged(int newDropdownValue)
    {
        UpdateCurrentDeck(newDropdownValue);
        UpdateCardLibrary();
    }

    /// <summary>
    /// A single bool parameter can be set per button in the inspector, so two buttons with opposite
    /// values can share this one method.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnPressCardLibraryPage(bool up)
    {
        int pages = Mathf.Max(1, (CardDatabase.Instance.GetAdjustedDeckDB(_currentDeck).Count + LIBRARY_CARDS_PER_PAGE - 1) / LIBRARY_CARDS_PER_PAGE);
        _currentLibraryPage = Mathf.Clamp(_currentLibraryPage + (up ? 1 : -1), 0, pages - 1);
        UpdateCardLibrary();
    }
}
