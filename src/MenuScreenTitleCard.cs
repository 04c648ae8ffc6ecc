/*
 * Shows an episode title card as a coroutine the caller starts. It restores the previous gameplay
 * state, fades the canvas group in, starts the title music and sound, and copies the localized
 * strings into the display fields. It then waits through two timed holds around an intro animation
 * and runs the action stored by SetOnCompleteAction.
 */
using System.Collections;
using UnityEngine;

public class MenuScreenTitleCard : MenuScreen
{
	public Animator animatorRef;

	public TMPro.TextMeshProUGUI titleText;

	public TorvaBexLocalizedText titleText_Localized;

	public TMPro.TextMeshProUGUI titleTextEcho;

	public TorvaBexLocalizedText titleTextEcho_Localized;

	public TMPro.TextMeshProUGUI neonsRemainingText;

	public TorvaBexLocalizedText neonsRemainingText_Localized;

	public TMPro.TextMeshProUGUI neonsRemainingTextEcho;

	public TorvaBexLocalizedText neonsRemainingTextEcho_Localized;

	public float holdTimeInitial = 1f;

	public float holdTimeSecondary = 0.5f;

	public string episodeTitleCardSFXID;

	public string episodeTitleCardMusicID;

	private System.Action onCompleteAction;

	public Coroutine currentTransition;

	public override void OnSetVisible(bool animate)
	{
	}

	public void SetOnCompleteAction(System.Action newAction)
	{
		onCompleteAction = newAction;
	}

	public IEnumerator Transition()
	{
		if (GameplayController.instance != null && GameplayController.instance.isPlaying)
		{
			GameplayController.instance.ResumeToPreviousGameState();
		}
		if (base._canvasGroup != null)
		{
			// Alpha rises by one per unscaled second, so a fade from 0 takes about one second
			// whatever the time scale.
			while (base._canvasGroup.alpha < 1f)
			{
				base._canvasGroup.alpha += Time.unscaledDeltaTime * 1f;
				yield return null;
			}
		}
		AudioController.instance.FadeToNewMusicByID(0, episodeTitleCardMusicID, 0.1f, 0f, fadeOutOnly: false, 0f, delayedStart: false);
		AudioController.instance.PlayWorldOneShotSound(episodeTitleCardSFXID, base.transform.position);
		// Copies the text already shown by each localized component into its plain display field,
		// so the echo fields match the main ones.
		titleText.text = titleText_Localized.textMeshProUGUI.text;
		titleTextEcho.text = titleTextEcho_Localized.textMeshProUGUI.text;
		neonsRemainingText.text = neonsRemainingText_Localized.textMeshProUGUI.text;
		neonsRemainingTextEcho.text = neonsRemainingTextEcho_Localized.textMeshProUGUI.text;
		// currentHoldTime is not reset between the two waits. With holdTimeInitial 1 and
		// holdTimeSecondary 0.5, the intro plays after about 1 s and completion follows about 0.5
		// s later.
		float currentHoldTime = 0f;
		while (currentHoldTime < holdTimeInitial)
		{
			currentHoldTime += Time.unscaledDeltaTime;
			yield return null;
		}
		animatorRef.Play("Title_Card_Intro");
		while (currentHoldTime < holdTimeInitial + holdTimeSecondary)
		{
			currentHoldTime += Time.unscaledDeltaTime;
			yield return null;
		}
		// Requires SetOnCompleteAction to have run first, because invoking a null delegate here
		// throws.
		onCompleteAction();
		currentTransition = null;
	}
}
