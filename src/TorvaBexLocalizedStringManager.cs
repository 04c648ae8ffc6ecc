/*
 * Localized strings that depend on the player: the display name of the player's own actor.
 */
using UnityEngine;

public class TorvaBexLocalizedStringManager : MonoBehaviour
{
	public static TorvaBexLocalizedStringManager instance;
	public string playerActorNameKey = "PLAYER_NAME";

	public void Awake()
	{
		instance = this;
	}

	public string GetPlayerActorDisplayName()
	{
		return TorvaBexLocalizedTextLord.i.GetString(playerActorNameKey);
	}
}
