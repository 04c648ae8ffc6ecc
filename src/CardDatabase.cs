using System.Runtime.CompilerServices;

using System.Collections.Generic;

public class CardDatabase : Singleton<CardDatabase> {
    public CardDatabaseData dbData;
    public Dictionary<PlayerCardData, int> db;
    public List<PlayerCardDeck> decks;
	
	[MethodImpl(MethodImplOptions.NoInlining)]
    public void Initialize()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
    public void CreateDummyData()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
    public PlayerCardDeck CreateNewDeck()
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
    public PlayerCardDeck GetDeck(int index)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
    public int GetDeckCount()
	{
		return 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
    public Dictionary<PlayerCardData, int> GetAdjustedDeckDB(int deckIndex)
	{
		return null;
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
    public bool AddCard(int deck, PlayerCardData card)
	{
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
    public void RemoveCard(int deck, PlayerCardData card)
	{
	}
}
