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
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateDecksDropdown()
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateCurrentDeck(int deck)
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void ClearUICardList(List<UICardDeck> list)
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateCardLibrary()
    {
        throw null;
    }

    /// <summary>
    /// Its single int parameter fits Dropdown.onValueChanged, which passes the index of the newly
    /// selected option.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnDropdownValueChanged(int newDropdownValue)
    {
        throw null;
    }

    /// <summary>
    /// A single bool parameter can be set per button in the inspector, so two buttons with opposite
    /// values can share this one method.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnPressCardLibraryPage(bool up)
    {
        throw null;
    }
}
