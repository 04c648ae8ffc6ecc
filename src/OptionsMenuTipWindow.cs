/*
 * Shows an options tip window. SetWindowTip updates the title and description keys, makes the
 * canvas interactive at zero alpha, and restarts the fade-in coroutine. ResetWindow hides the
 * window and stops any fade.
 */
using UnityEngine;

public partial class OptionsMenuTipWindow : MonoBehaviour
{
	public TorvaBexLocalizedText textWindowTitle;

	public TorvaBexLocalizedText textWindowDescription;

	public CanvasGroup windowCanvas;

	public void Start()
	{
		ResetWindow();
	}

	public void ResetWindow()
	{
		// This only acts when alpha is nonzero; at zero alpha, the raycast and interactable flags
		// and any running coroutine stay as they are.
		if (windowCanvas.alpha != 0f)
		{
			windowCanvas.alpha = 0f;
			windowCanvas.blocksRaycasts = false;
			windowCanvas.interactable = false;
			StopAllCoroutines();
		}
	}

	public void SetWindowTip(string titleLocKey, string descriptionLocKey)
	{
		// A null or empty key leaves the previous text in place.
		if (!string.IsNullOrEmpty(titleLocKey))
		{
			textWindowTitle.SetKey(titleLocKey);
		}
		if (!string.IsNullOrEmpty(descriptionLocKey))
		{
			textWindowDescription.SetKey(descriptionLocKey);
		}
		windowCanvas.alpha = 0f;
		windowCanvas.blocksRaycasts = true;
		windowCanvas.interactable = true;
		StopAllCoroutines();
		StartCoroutine(FadeInFromTopLeft());
	}
}
