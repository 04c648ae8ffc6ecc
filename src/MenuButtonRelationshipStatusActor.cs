/*
 * Fills a relationship status button with an actor's name, preview face and actor display. The
 * name starts from the actor's title key, and one title and four actor IDs swap in other
 * localization keys. The text component is then keyed to the title key.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ClockStone;

public class MenuButtonRelationshipStatusActor : MenuButtonLockable
{
	public Image actorImage;

	public ActorData _currentActor;

	public TextMeshProUGUI _actorNameText;

	public MenuActorDisplay actorDisplay;

	public void SetActor(ActorData actor, bool hasMetActor = true)
	{
		_currentActor = actor;
		if (_actorNameText != null)
		{
			string displayName = LOC_DatabaseManager.instance.GetText(actor.title_key);
			// The checks run in order and a later match would overwrite an earlier one. The IDs
			// are distinct, so at most one ID override applies after the title check.
			if (_currentActor.title_key == "SIDEBAR.$_BIGHUMPH")
			{
				displayName = LOC_DatabaseManager.instance.GetText("SIDEBAR.$_CLAWS");
			}
			if (actor.actorID == "am3651")
			{
				displayName = LOC_DatabaseManager.instance.GetText("NAME.cletis");
			}
			if (actor.actorID == "bm3652")
			{
				displayName = LOC_DatabaseManager.instance.GetText("NAME.helmut");
			}
			if (actor.actorID == "bm3653")
			{
				displayName = LOC_DatabaseManager.instance.GetText("NAME.dagmar");
			}
			if (actor.actorID == "cm3654")
			{
				displayName = LOC_DatabaseManager.instance.GetText("NAME.herta");
			}
			_actorNameText.text = displayName;
			_actorNameText.GetComponent<TorvaBexLocalizedText>().SetKey("DUMMY");
			_actorNameText.GetComponent<TorvaBexLocalizedText>().SetKey(actor.title_key);
		}
		// A null preview face keeps the previous sprite. actorDisplay must be assigned.
		Sprite previewCharacterFace = _currentActor.GetPreviewCharacterFace();
		if (previewCharacterFace != null)
		{
			actorImage.sprite = previewCharacterFace;
		}
		actorDisplay.SetActor(_currentActor);
	}
}
