using System.Collections;
using UnityEngine;

public class MenuScreenTransition : MenuScreen
{
	public float fadeInTime = 1f;

	public float holdTime = 0.5f;

	public float fadeOutTime = 1f;

	public LocationData lastLocation;

	public Coroutine currentTransition;

	public void SetExitLocation(LocationData exitLocationData)
	{
		lastLocation = exitLocationData;
	}

	public string GetExitLocationSFX()
	{
		if (lastLocation == null)
		{
			return "SFX_Save_Panel_Pixel_In";
		}
		return lastLocation.enterLocationSFX;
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
			PriorityCamera.instance.SetFadeToBlack(fadeInTime + holdTime);
		}
		else
		{
			float timeElapsed = 0f;
			while (timeElapsed < fadeInTime)
			{
				float t = timeElapsed / fadeInTime;
				if (base.canvasGroup != null)
				{
					base.canvasGroup.alpha = t;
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
			if (base.canvasGroup != null)
			{
				base.canvasGroup.alpha = 1f - exitTime / fadeOutTime;
			}
			exitTime += Time.unscaledDeltaTime;
			yield return null;
		}
		currentTransition = null;
		if ((bool)PriorityCamera.instance)
		{
			PriorityCamera.instance.FadeFromBlack();
		}
		if ((bool)controller)
		{
			controller.SetState(MainMenu.State.Combat);
		}
	}
}
