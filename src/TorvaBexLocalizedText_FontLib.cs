/*
 * Font library for localized text: the per-language TextMeshPro fonts that labels swap in, the
 * languages that override their font with one of them (same order as the fonts they name by
 * index), and the language names the localization code compares against.
 */
using TMPro;
using UnityEngine;

public class TorvaBexLocalizedText_FontLib : ScriptableObject
{
	public TMP_FontAsset[] fontAssets;
	public string[] overrideLanguages;

	public static class LocalizedLangauges
	{
		public const string ENGLISH = "English";
		public const string PORTUGUESE = "Portuguese";
		public const string PORTUGUESE_BR = "Portuguese (Brazil)";
		public const string GERMAN = "German";
		public const string HINDI = "Hindi";
	}
}
