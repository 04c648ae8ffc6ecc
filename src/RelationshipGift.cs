/*
 * The gifts an actor can currently want, named in the actor data. GetTypeFromString reads a
 * gift's name; the Workaround gift brings a fixed reward of XP.
 */
using System;

public static class RelationshipGift
{
	public enum GiftType
	{
		None,
		Workaround,
	}

	public static class Workaround
	{
		public const string ID = "Workaround";
		public const int XP = 100;
	}

	public static GiftType GetTypeFromString(string gift)
	{
		return Enum.TryParse(gift, true, out GiftType type) ? type : GiftType.None;
	}
}
