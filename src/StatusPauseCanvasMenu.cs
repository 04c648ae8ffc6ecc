/*
 * The status tab of the pause canvas: remembers which tab to show and the relationship status
 * (actor, XP, level) it displays.
 */
using UnityEngine;

public class StatusPauseCanvasMenu : MonoBehaviour
{
	public MenuScreenPauseMain.ScreenName showStatusTab;
	public ActorData relationshipActor;
	public int relationshipXp;
	public int relationshipLevel;

	public void UpdateRelationshipStatus(ActorData actor, int xp, int level)
	{
		relationshipActor = actor;
		relationshipXp = xp;
		relationshipLevel = level;
	}
}
