/*
 * Menu helpers shared by the buttons: refreshing a label's localization, waiting then calling
 * back, shortening display names, and the timer, medal-slider and sidequest difficulty
 * (colour, sprite, jingle) values the level and inventory buttons show.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;

public static class FrameworkUtil
{
	public static readonly string[] SidequestColors = { "#FFFFFF", "#7FD46A", "#F2C94C", "#F2994A", "#EB5757" };

	// Localizes the label again: through the given localized text, else the one on the label's object.
	public static void UpdateLocalization(TMP_Text text, TorvaBexLocalizedText localizedText = null)
	{
		if (localizedText == null && text != null)
			localizedText = text.GetComponent<TorvaBexLocalizedText>();
		if (localizedText != null && !string.IsNullOrEmpty(localizedText.localizationKey))
			localizedText.Localize();
	}

	// The abbreviated name when one is set and the full one is longer.
	public static string AbreviateDisplayName(string displayName, string abbreviatedName)
	{
		return !string.IsNullOrEmpty(abbreviatedName) && displayName.Length > abbreviatedName.Length ? abbreviatedName : displayName;
	}

	public static string GetTimerDisplayText(int min, int sec, int hun)
	{
		return $"{min:00}:{sec:00}.{hun:00}";
	}

	// Fill of a medal slider: 1 at or under the silver time, 0 at or over the bronze time, linear between.
	public static float GetFilledSliderValue(int min, int sec, int hun, float silverThreshold, float bronzeThreshold)
	{
		float time = min * 60f + sec + hun / 100f;
		if (bronzeThreshold <= silverThreshold)
			return time <= silverThreshold ? 1f : 0f;
		return Mathf.Clamp01((bronzeThreshold - time) / (bronzeThreshold - silverThreshold));
	}

	public static string GetSidequestColor(int difficulty)
	{
		return SidequestColors[Mathf.Clamp(difficulty, 0, SidequestColors.Length - 1)];
	}

	public static Sprite GetSidequestDifficultySprite(int difficulty)
	{
		return Resources.Load<Sprite>("UI/SidequestDifficulty" + Mathf.Clamp(difficulty, 0, SidequestColors.Length - 1));
	}

	public static string GetSidequestDifficultyJingle(int difficulty)
	{
		return "SFX_Sidequest_Difficulty_" + Mathf.Clamp(difficulty, 0, SidequestColors.Length - 1);
	}

	// Calls the action once the given real seconds have passed.
	public class WaitThenCallback
	{
		public WaitThenCallback(float seconds, Action callback)
		{
			GameObject host = new GameObject("WaitThenCallback");
			host.AddComponent<Runner>().StartCoroutine(Run(host, seconds, callback));
		}

		static IEnumerator Run(GameObject host, float seconds, Action callback)
		{
			yield return new WaitForSecondsRealtime(seconds);
			callback?.Invoke();
			UnityEngine.Object.Destroy(host);
		}

		class Runner : MonoBehaviour
		{
		}
	}
}
