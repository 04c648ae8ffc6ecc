// Cards and decks: the deck builder screen as its scene would hold it (CardManager and CardDatabase
// with the shipped cards, CardDeckRules, UIDeckbuilder with its dropdown, panels and entry
// templates) and the player drawing from the deck built there.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds its own deck builder screen through Build, and the helpers below read and press
/// its library and deck entries by card asset.
/// </summary>
public class DeckbuilderTests : EngineTest
{
    UIDeckbuilder builder;
    PlayerCardData pistol, shotgun;

    /// <summary>
    /// The maximum deck size for CardDeckRules is the only setting a test chooses; the database is
    /// always given the same three cards.
    /// </summary>
    void Build(int maxCards)
    {
        pistol = Resources.Load<PlayerCardData>("Cards/CARD_PISTOL");
        shotgun = Resources.Load<PlayerCardData>("Cards/CARD_SHOTGUN");
        // The chained assignment sets the quitting flag of both singleton types to false before
        // their components are added below.
        Singleton<CardDatabase>.applicationIsQuitting = Singleton<CardDeckRules>.applicationIsQuitting = false;
        EngineLoop.Build(() =>
        {
            GameObject cards = new GameObject("Cards");
            cards.AddComponent<CardManager>();
            CardDatabase db = cards.AddComponent<CardDatabase>();
            db.dbData = ScriptableObject.CreateInstance<CardDatabaseData>();
            db.dbData.cards = new[] { pistol, shotgun, Resources.Load<PlayerCardData>("Cards/CARD_HEALTH") };
            cards.AddComponent<CardDeckRules>().maxCardsPerDeck = maxCards;

            builder = new GameObject("Deckbuilder").AddComponent<UIDeckbuilder>();
            builder.dropdownDeck = new GameObject("Dropdown").AddComponent<Dropdown>();
            builder.cardDeckTemplate = new GameObject("DeckEntry").AddComponent<UICardDeck>();
            builder.cardLibraryTemplate = new GameObject("LibraryEntry").AddComponent<UICardDeck>();
            builder.cardDeckTemplate.gameObject.SetActive(false);
            builder.cardLibraryTemplate.gameObject.SetActive(false);
            // The builder stays disabled until CreateDummyData has run a frame later, and is then
            // enabled and given one more frame before any test reads it.
            builder.enabled = false; // the screen opens once the library is there
        });
        EngineLoop.Frame();
        CardDatabase.Instance.CreateDummyData();
        builder.enabled = true;
        EngineLoop.Frame();
    }

    int Amount(System.Collections.Generic.List<UICardDeck> list, PlayerCardData card)
    {
        // A card with no entry in the list counts as 0 rather than throwing.
        UICardDeck entry = list.FirstOrDefault(e => e.GetCardData() == card);
        return entry == null ? 0 : entry.GetCardAmount();
    }

    void Press(System.Collections.Generic.List<UICardDeck> list, PlayerCardData card)
    {
        // First throws when no entry holds the card, so pressing an entry that is not listed fails
        // the test. The frame that follows lets the screen react before the caller asserts.
        list.First(e => e.GetCardData() == card).button.onClick.Invoke();
        EngineLoop.Frame();
    }

    [Fact]
    public void LibraryCardsGoIntoTheDeckAndOutAgain()
    {
        // The starting deck holds 3 cards, with 1 pistol and 1 shotgun, and the library holds 2
        // more pistols and 2 more shotguns. Moving a pistol in gives a deck of 4 cards. Moving the
        // shotgun out gives 3 cards and leaves 3 shotguns in the library.
        Build(20);
        Assert.Equal("Deck 1", builder.dropdownDeck.options[0].text);
        Assert.Equal("Cards: 3", builder.textDeckCardCount.text);
        Assert.Equal(2, Amount(builder.cardLibraryList, pistol));

        Press(builder.cardLibraryList, pistol);
        Assert.Equal("Cards: 4", builder.textDeckCardCount.text);
        Assert.Equal(2, Amount(builder.cardDeckList, pistol));
        Assert.Equal(1, Amount(builder.cardLibraryList, pistol));

        Press(builder.cardDeckList, shotgun);
        Assert.Equal("Cards: 3", builder.textDeckCardCount.text);
        Assert.Equal(0, Amount(builder.cardDeckList, shotgun));
        Assert.Equal(3, Amount(builder.cardLibraryList, shotgun));
        Assert.Equal("Page 1", builder.textLibraryPage.text);
    }

    // A card with none left in the library, or a deck at the rules' size, takes no more.
    [Fact]
    public void TheLibraryAndTheRulesLimitTheDeck()
    {
        // The deck starts at 3 cards. The first two pistol presses empty the library's pistols and
        // bring the deck to 5. The third pistol press and both shotgun presses then leave the
        // count at 5.
        Build(5);
        Press(builder.cardLibraryList, pistol);
        Press(builder.cardLibraryList, pistol);
        Press(builder.cardLibraryList, pistol);
        Assert.Equal(3, Amount(builder.cardDeckList, pistol));
        Press(builder.cardLibraryList, shotgun);
        Assert.Equal("Cards: 5", builder.textDeckCardCount.text);
        Press(builder.cardLibraryList, shotgun);
        Assert.Equal("Cards: 5", builder.textDeckCardCount.text);
    }

    [Fact]
    public void ThePlayerDrawsFromTheDeckOfItsIndex()
    {
        Build(20);
        // Removing the shotgun leaves a 2-card deck. A player that draws both cards has a hand of
        // 2 and an empty deck, with no shotgun in the hand.
        Press(builder.cardDeckList, shotgun);
        MechController mech = null;
        EngineLoop.Build(() =>
        {
            GameObject player = new GameObject("Player");
            mech = player.AddComponent<MechController>();
            mech.drifter = player.AddComponent<FirstPersonDrifter>();
            mech.playerCamera = player.AddComponent<PlayerCamera>();
            mech.muzzleFlashController = player.AddComponent<MuzzleFlashController>();
        });
        EngineLoop.Frames(2);
        Assert.Equal(2, mech.deck.GetHandCount());
        Assert.Equal(0, mech.deck.GetDeckCount());
        Assert.DoesNotContain(mech.deck.currentHand, c => c.data == shotgun);
    }
}
