using System.Runtime.CompilerServices;

using System.Collections.Generic;

public class CardDatabase : Singleton<CardDatabase> {
    public CardDatabaseData dbData;
    public Dictionary<PlayerCardData, int> db;
    public List<PlayerCardDeck> decks;
	
	[MethodImpl(MethodImplOptions.NoInlining)]
    public void Initialize()
	{
		// The library: how many of each card of the database the player owns
		db = new Dictionary<PlayerCardData, int>();
		if (decks == null)
			decks = new List<PlayerCardDeck>();
		if (dbData != null && dbData.cards != null)
			foreach (PlayerCardData card in dbData.cards)
				if (card != null)
					db[card] = 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
    public void CreateDummyData()
	{
		// Three of each card and one deck with one of each
		Initialize();
		PlayerCardDeck deck = CreateNewDeck();
		foreach (PlayerCardData card in new List<PlayerCardData>(db.Keys))
		{
			db[card] = 3;
			deck.deckData.Add(card);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
    public PlayerCardDeck CreateNewDeck()
	{
		PlayerCardDeck deck = new PlayerCardDeck();
		deck.deckData = new List<PlayerCardData>();
		decks.Add(deck);
		return deck;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
    public PlayerCardDeck GetDeck(int index)
	{
		if (decks == null || index < 0 || index >= decks.Count)
			return null;
		return decks[index];
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
    public int GetDeckCount()
	{
		return decks == null ? 0 : decks.Count;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
    public Dictionary<PlayerCardData, int> GetAdjustedDeckDB(int deckIndex)
	{
		// The library less the cards already put in that deck
		Dictionary<PlayerCardData, int> adjusted = new Dictionary<PlayerCardData, int>(db);
		PlayerCardDeck deck = GetDeck(deckIndex);
		if (deck != null)
			foreach (PlayerCardData card in deck.deckData)
				if (adjusted.ContainsKey(card))
					adjusted[card]--;
		return adjusted;
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
    public bool AddCard(int deck, PlayerCardData card)
	{
		// Only a card left in the library goes in, up to the rules' deck size
		PlayerCardDeck playerDeck = GetDeck(deck);
		int left;
		if (playerDeck == null || !GetAdjustedDeckDB(deck).TryGetValue(card, out left) || left <= 0)
			return false;
		if (CardDeckRules.Instance != null && playerDeck.deckData.Count >= CardDeckRules.Instance.maxCardsPerDeck)
			return false;
		playerDeck.deckData.Add(card);
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
    public void RemoveCard(int deck, PlayerCardData card)
	{
		PlayerCardDeck playerDeck = GetDeck(deck);
		if (playerDeck != null)
			playerDeck.deckData.Remove(card);
	}
}
