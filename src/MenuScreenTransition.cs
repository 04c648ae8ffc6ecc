/*
 * Runs a fade-through-black transition. It fades to black through PriorityCamera when one exists,
 * and otherwise raises the canvas group alpha. It then plays the exit location's sound, holds,
 * fades the canvas out, fades the camera back and resets the main menu state. OnSetVisible stops
 * any transition stored in currentTransition.
 */
using System.Collections;
using UnityEngine;

public class MenuScreenTransition : MenuScreen
{
	public float fadeInTime = 1f;

	public float holdTime = 0.5f;

	public float fadeOutTime = 1f;

	public LocationData lastLocation;

	public Coroutine currentTransition;

	// Set when going back through this transition should land in the store again.
	public bool storeOnBackTransition;

	public static MenuScreenTransition Instance()
	{
		return FindObjectOfType<MenuScreenTransition>(true);
	}

	public void SetStoreOnBackTransition(bool store)
	{
		storeOnBackTransition = store;
	}

	public void SetExitLocation(LocationData exitLocationData)
	{
		lastLocation = exitLocationData;
	}

	public string GetExitLocationSFX()
	{
		// With no exit location a fixed default sound is used; a location's empty key is skipped
		// by Transition.
		if (lastLocation == null)
		{
			return "SFX_Save_Panel_Pixel_In";
		}
		return lastLocation.transitionSFXOverride_Enter;
	}

	public override void OnSetVisible(bool animate)
	{
		if (currentTransition != null)
		{
			StopCoroutine(currentTransition);
			currentTransition = null;
		}
	}

	public IEnumerator Transition()
	{
		if ((bool)PriorityCamera.instance)
		{
			// The camera fade spans both the fade-in and the hold durations.
			PriorityCamera.instance.SetFadeToBlack(fadeInTime + holdTime);
		}
		else
		{
			float timeElapsed = 0f;
			while (timeElapsed < fadeInTime)
			{
				// Linear fraction, e.g. with fadeInTime 1 and 0.25 s elapsed, alpha is 0.25.
				float t = timeElapsed / fadeInTime;
				if (base._canvasGroup != null)
				{
					base._canvasGroup.alpha = t;
				}
				timeElapsed += Time.unscaledDeltaTime;
				yield return null;
			}
		}
		string sfxKey = GetExitLocationSFX();
		if (!string.IsNullOrEmpty(sfxKey))
		{
			AudioController.instance.PlayWorldOneShotSound(sfxKey, base.transform.position);
		}
		yield return new WaitForSecondsRealtime(holdTime);
		float exitTime = 0f;
		while (exitTime < fadeOutTime)
		{
			if (base._canvasGroup != null)
			{
				// Alpha falls from 1 toward 0; with fadeOutTime 1, after 0.5 s it is 0.5.
				base._canvasGroup.alpha = 1f - exitTime / fadeOutTime;
			}
			exitTime += Time.unscaledDeltaTime;
			yield return null;
		}
		currentTransition = null;
		if ((bool)PriorityCamera.instance)
		{
			PriorityCamera.instance.FadeFromBlack();
		}
		if ((bool)MainMenu.Instance())
		{
			MainMenu.Instance().SetState(MainMenu.State.None);
		}
	}
}
