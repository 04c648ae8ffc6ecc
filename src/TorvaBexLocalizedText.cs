/*
 * Drives one text component from a localization key looked up through the TorvaBexLocalizedTextLord
 * instance, checking TextMeshPro UI, TextMeshPro world text, legacy TextMesh and Unity UI Text in
 * that order. Init saves the TextMeshPro font, material and style once, and both Localize and
 * ChangeToLocalizedFont call it first, so the defaults are captured whichever runs first. Localize
 * writes the looked-up string with optional search-and-replace pairs. ChangeFont swaps in a
 * per-language font from the lord's font library, but only when the language has changed.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TorvaBexLocalizedText:MonoBehaviour, TorvaBexLocalizedTextObject_Interface
{

	public TextMeshProUGUI textMeshProUGUI;
	/// <summary>
	/// Captured by Init before any localized font is applied, and used as the fallback when the
	/// language has no library font.
	/// </summary>
	public Material m_textMeshPro_DefaultFontMaterial;
	public TMP_FontAsset m_textMeshPro_DefaultFontAsset;
	public TextMeshPro textMeshPro;
	public TextMesh textMesh;
	public Text unityUIText;
	public string localizationKey;
	public int m_fontIndex = -1;
	/// <summary>
	/// Once set, later Init calls keep the saved defaults instead of overwriting them with an
	/// already-localized font.
	/// </summary>
	public bool m_init;
	public List<TorvaBexReplacementPair> m_replacementPairs;

	
	// Enums for controlling font behaviors
	public enum FontBehavior
	{
		None,
		ReplaceFont,
		OverrideFontForSpecificLanguage,
	}

	public enum FontStyleBehavior
	{
		PreserveFontStyle,
		ResetFontStyle,
	}
	
	public FontBehavior fontBehavior;
	public FontStyleBehavior fontStyleBehavior;
	public FontStyles m_textMeshPro_DefaultFontStyle;
	public void Awake ()
	{
		Init();
	}

	public void Init ()
	{
		if (m_init)
			return;

		// Defaults are captured only when a font behavior is in use, and the UI component wins if
		// both TextMeshPro references are set.
		if (fontBehavior != FontBehavior.None)
		{
			if (textMeshProUGUI!=null)
			{
				m_textMeshPro_DefaultFontMaterial = textMeshProUGUI.fontMaterial;
				m_textMeshPro_DefaultFontAsset = textMeshProUGUI.font;
				m_textMeshPro_DefaultFontStyle = textMeshProUGUI.fontStyle;

			}
			else if (textMeshPro!=null)
			{
				m_textMeshPro_DefaultFontMaterial = textMeshPro.fontMaterial;
				m_textMeshPro_DefaultFontAsset = textMeshPro.font;
				m_textMeshPro_DefaultFontStyle = textMeshPro.fontStyle;

			}
		}

		m_init = true;
	}
	
	public void Localize ()
	{
		Init();

		//non replacement pair is handle seperately to reduce str.Replace count
		if (m_replacementPairs==null || m_replacementPairs.Count<=0)
        {
			if (textMeshProUGUI != null)
				textMeshProUGUI.text = TorvaBexLocalizedTextLord.i.GetString(localizationKey);
			else if (textMeshPro != null)
				textMeshPro.text = TorvaBexLocalizedTextLord.i.GetString(localizationKey);
			else if (textMesh != null)
				textMesh.text = TorvaBexLocalizedTextLord.i.GetString(localizationKey);
			else if (unityUIText != null)
				unityUIText.text = TorvaBexLocalizedTextLord.i.GetString(localizationKey);
		}
		else
        {
			string replacedStr = TorvaBexLocalizedTextLord.i.GetString(localizationKey);
            for (int i = 0; i < m_replacementPairs.Count; i++)
            {
				TorvaBexReplacementPair torvaBexReplacementPair = m_replacementPairs[i];
				// Pairs apply in list order to the output of earlier ones. Example: pairs A→B then
				// B→C turn "A" into "C".
				replacedStr = replacedStr.Replace(torvaBexReplacementPair.searchKey, torvaBexReplacementPair.replaceKey);
			}

			//apply string to mesh
			if (textMeshProUGUI != null)
				textMeshProUGUI.text = replacedStr;
			else if (textMeshPro != null)
				textMeshPro.text = replacedStr;
			else if (textMesh != null)
				textMesh.text = replacedStr;
			else if (unityUIText != null)
				unityUIText.text = replacedStr;
		}

	}
	
	public void ChangeFont ()
	{
		// Fonts are reapplied only when the lord's last language differs from the current one, so
		// repeated calls in the same language do nothing.
		if (TorvaBexLocalizedTextLord.i.m_lastlanguage != TorvaBexLocalizedTextLord.i.currentLanguage)
			ChangeToLocalizedFont();
	}
	
	
	public void ChangeToLocalizedFont ()
	{
		// Outside play mode the method returns at once, so edit-mode calls never swap fonts or
		// create material instances.
		if (!Application.isPlaying)
			return;

		Init();
		
		//apply font behavior
		if (fontBehavior == FontBehavior.ReplaceFont)
		{
			
			//localized font
			int fontLibIndex = TorvaBexLocalizedTextLord.i.langIndex;
			// An index of -1 means there is no library font for this language, and the saved
			// defaults are used.
			bool hasFontWithFontLibIndex = fontLibIndex != -1;

			//this language used default font
			bool currentLanguageUsedDefaultFont = TorvaBexLocalizedTextLord.i.currentLanguage == TorvaBexLocalizedTextLord.ENGLISH || TorvaBexLocalizedTextLord.i.currentLanguage == TorvaBexLocalizedTextLord.PORTUGUESE_BR
												|| TorvaBexLocalizedTextLord.i.currentLanguage == TorvaBexLocalizedTextLord.PORTUGUESE;

			if (textMeshProUGUI != null)
			{
				// The UI path assigns a new copy of the library material, not the shared asset.
				// English and both Portuguese variants keep the default font even when an index
				// exists. The world-space path below assigns the shared material and skips that
				// language check.
				textMeshProUGUI.fontMaterial = hasFontWithFontLibIndex && !currentLanguageUsedDefaultFont ? new Material(TorvaBexLocalizedTextLord.i.fontLib.fontAssets[fontLibIndex].material) : m_textMeshPro_DefaultFontMaterial;
				textMeshProUGUI.font = hasFontWithFontLibIndex && !currentLanguageUsedDefaultFont  ? TorvaBexLocalizedTextLord.i.fontLib.fontAssets[fontLibIndex] : m_textMeshPro_DefaultFontAsset;

			}
			else if (textMeshPro != null)
			{
				textMeshPro.fontMaterial = hasFontWithFontLibIndex ? TorvaBexLocalizedTextLord.i.fontLib.fontAssets[fontLibIndex].material : m_textMeshPro_DefaultFontMaterial;
				textMeshPro.font = hasFontWithFontLibIndex ? TorvaBexLocalizedTextLord.i.fontLib.fontAssets[fontLibIndex] : m_textMeshPro_DefaultFontAsset;
			}
		}
		else if (fontBehavior == FontBehavior.OverrideFontForSpecificLanguage)
		{
			
			//localized font
			int fontLibIndexOverride = fontBehavior == FontBehavior.OverrideFontForSpecificLanguage
				? TorvaBexLocalizedTextLord.i.GetFontLibraryIndexOverrideFromLocalizedLanguage(TorvaBexLocalizedTextLord.i.currentLanguage)
				: TorvaBexLocalizedTextLord.i.langIndex;

			// The index comes from the lord's per-language override lookup, and -1 keeps the saved
			// defaults.
			bool hasFontWithFontLibOverrideIndex = fontLibIndexOverride != -1;
			
			if (textMeshProUGUI != null)
			{
				// In Unity 2021.3.6, Hindi lettering is borked on some digits.
				// This is a workaround, and yes, it is ugly to implement.
				if (TorvaBexLocalizedTextLord.i.currentLanguage == TorvaBexLocalizedText_FontLib.LocalizedLangauges.HINDI && TorvaBexLocalizedTextLord.GetInstance().GetString(localizationKey).Contains("9"))
				{
					// Disable font override and resets font style
					textMeshProUGUI.fontMaterial = m_textMeshPro_DefaultFontMaterial;
					textMeshProUGUI.font = m_textMeshPro_DefaultFontAsset;
					textMeshProUGUI.fontStyle = FontStyles.Normal;
				}
				else
				{
					textMeshProUGUI.fontMaterial =
						hasFontWithFontLibOverrideIndex
							? new Material(TorvaBexLocalizedTextLord.i.fontLib.fontAssets[fontLibIndexOverride].material)
							: m_textMeshPro_DefaultFontMaterial;
					textMeshProUGUI.font =
						hasFontWithFontLibOverrideIndex
							? TorvaBexLocalizedTextLord.i.fontLib.fontAssets[fontLibIndexOverride]
							: m_textMeshPro_DefaultFontAsset;
					// Style is written only when preserving, or for German. German with
					// ResetFontStyle gets Normal, while other languages with ResetFontStyle keep
					// their current style, e.g. French stays untouched.
					if (fontStyleBehavior == FontStyleBehavior.PreserveFontStyle ||
					    TorvaBexLocalizedTextLord.i.currentLanguage == TorvaBexLocalizedText_FontLib.LocalizedLangauges.GERMAN)
					{
						textMeshProUGUI.fontStyle = fontStyleBehavior == FontStyleBehavior.PreserveFontStyle
							? m_textMeshPro_DefaultFontStyle
							: FontStyles.Normal;
					}
				}
			}
			else if (textMeshPro != null)
			{
				textMeshPro.fontMaterial = 
					hasFontWithFontLibOverrideIndex
						? TorvaBexLocalizedTextLord.i.fontLib.fontAssets[fontLibIndexOverride].material
						: m_textMeshPro_DefaultFontMaterial;
				textMeshPro.font = 
					hasFontWithFontLibOverrideIndex
						? TorvaBexLocalizedTextLord.i.fontLib.fontAssets[fontLibIndexOverride]
						: m_textMeshPro_DefaultFontAsset;
				// World text with PreserveFontStyle keeps its current style, not the saved
				// default. ResetFontStyle sets Normal for every language.
				if(fontStyleBehavior == FontStyleBehavior.PreserveFontStyle)
				{
					textMeshPro.fontStyle = textMeshPro.fontStyle;
				}
				else
				{
					textMeshPro.fontStyle = FontStyles.Normal;
				}
			}
		}
		
		//check unity ui text also
		if (unityUIText != null && fontBehavior == FontBehavior.ReplaceFont)
		{
			//localized font
			unityUIText.font = TorvaBexLocalizedTextLord.i.fontLib.fontAssets[TorvaBexLocalizedTextLord.i.langIndex].sourceFontFile;
		}
	}
	
	
	
	/// <summary>
	/// Existing replacement pairs are kept and applied again.
	/// </summary>
	public void SetKey (string key)
	{
		localizationKey = key;
		Localize();
	}

	public void SetKey(string key, params TorvaBexReplacementPair[] replacementPairs)
	{
		localizationKey = key;
		// Replaces any earlier pairs with a copy of the given ones. With none passed the list is
		// empty and Localize takes the plain path.
		m_replacementPairs = new List<TorvaBexReplacementPair>(replacementPairs);
		Localize();
	}

	/// <summary>
	/// The float size is truncated, e.g. 36.8 becomes 36. The fallback after the TextMeshPro
	/// components is the legacy TextMesh.
	/// </summary>
	public int GetFontSize ()
	{

		if (textMeshProUGUI != null)
			return (int)textMeshProUGUI.fontSize;
		if (textMeshPro != null)
			return (int)textMeshPro.fontSize;
		return (int)textMesh.fontSize;
	}
}
