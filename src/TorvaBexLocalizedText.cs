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
	private Material m_localizedFontMaterial;

	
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
		TorvaBexLocalizedTextLord.i.AddText(this);
	}

	// A label with a key shows its text in the current language each time it is shown (code that writes
	// its own text through SetString/SetQuantity writes it again after).
	public void OnEnable ()
	{
		if (!string.IsNullOrEmpty(localizationKey))
			Localize();
	}

	public void OnDestroy ()
	{
		TorvaBexLocalizedTextLord.i.RemoveText(this);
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
		if (overrideText)
			return;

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
				SetLocalizedFontMaterial(hasFontWithFontLibIndex && !currentLanguageUsedDefaultFont ? fontLibIndex : -1);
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
					SetLocalizedFontMaterial(hasFontWithFontLibOverrideIndex ? fontLibIndexOverride : -1);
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
		if (unityUIText != null && fontBehavior == FontBehavior.ReplaceFont && TorvaBexLocalizedTextLord.i.langIndex != -1)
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

	// Gives the UI label a new copy of the library font's material (the default material for -1)
	// and destroys the copy it replaces.
	private void SetLocalizedFontMaterial(int fontAssetIndex)
	{
		Material previousFontMaterial = m_localizedFontMaterial;
		m_localizedFontMaterial = fontAssetIndex != -1 ? new Material(TorvaBexLocalizedTextLord.i.fontLib.fontAssets[fontAssetIndex].material) : null;
		textMeshProUGUI.fontMaterial = m_localizedFontMaterial != null ? m_localizedFontMaterial : m_textMeshPro_DefaultFontMaterial;
		if (previousFontMaterial != null)
			Destroy(previousFontMaterial);
	}

	/// <summary>
	/// The float size is truncated, e.g. 36.8 becomes 36. The fallbacks after the TextMeshPro
	/// components are the legacy TextMesh, then Unity UI Text.
	/// </summary>
	public int GetFontSize ()
	{

		if (textMeshProUGUI != null)
			return (int)textMeshProUGUI.fontSize;
		if (textMeshPro != null)
			return (int)textMeshPro.fontSize;
		if (textMesh != null)
			return (int)textMesh.fontSize;
		return unityUIText.fontSize;
	}

	/// <summary>Put in front of every literal string shown through SetString and SetQuantity.</summary>
	public string prefix = "";

	/// <summary>
	/// Shows a literal, already localized string on whichever text component is set.
	/// </summary>
	public void SetString (string text)
	{
		text = prefix + text;
		if (textMeshProUGUI != null)
			textMeshProUGUI.text = text;
		else if (textMeshPro != null)
			textMeshPro.text = text;
		else if (textMesh != null)
			textMesh.text = text;
		else if (unityUIText != null)
			unityUIText.text = text;
	}

	/// <summary>
	/// Shows the key's string with a quantity: in its "{0}" when it has one, else after it
	/// (after a colon when accessibility text is on).
	/// </summary>
	public void SetQuantity (string key, bool accessibilityText, string quantity)
	{
		localizationKey = key;
		string label = TorvaBexLocalizedTextLord.i.GetString(key);
		SetString(label.Contains("{0}") ? label.Replace("{0}", quantity) : label + (accessibilityText ? ": " : " ") + quantity);
	}

	/// <summary>Drops every replacement piece; RefreshText-style callers then Localize again.</summary>
	public void textPieceClear ()
	{
		m_replacementPairs = new List<TorvaBexReplacementPair>();
	}

	/// <summary>Adds a piece: "{name}" in the string is replaced by the given text.</summary>
	public void textPieceAdd (string name, string text)
	{
		if (m_replacementPairs == null)
			m_replacementPairs = new List<TorvaBexReplacementPair>();
		m_replacementPairs.Add(new TorvaBexReplacementPair { textToBeReplaced = "{" + name + "}", text = text });
	}

	/// <summary>
	/// Selects the font library font at the given index for this label (e.g. a sans or serif menu
	/// font) and applies it; -1 goes back to the label's default font.
	/// </summary>
	public void ChangeFontIndex (int fontIndex, TorvaBexFontType.FontCategory category)
	{
		Init();
		m_fontIndex = fontIndex;
		TorvaBexLocalizedText_FontLib lib = TorvaBexLocalizedTextLord.i.fontLib;
		bool hasFont = lib != null && fontIndex >= 0 && fontIndex < lib.fontAssets.Length;
		if (textMeshProUGUI != null)
			textMeshProUGUI.font = hasFont ? lib.fontAssets[fontIndex] : m_textMeshPro_DefaultFontAsset;
		else if (textMeshPro != null)
			textMeshPro.font = hasFont ? lib.fontAssets[fontIndex] : m_textMeshPro_DefaultFontAsset;
	}

	/// <summary>While set, the label keeps the text code wrote into it and Localize leaves it.</summary>
	public bool overrideText;

	/// <summary>The renderer of the actor this label names (a character's portrait).</summary>
	public SpriteRenderer actorRenderer;

	/// <summary>Keys tried in order by GetBestMatchTranslation before the label's own key.</summary>
	List<string> m_terms;

	public void ResetTerms ()
	{
		m_terms = new List<string>();
		m_replacementPairs = new List<TorvaBexReplacementPair>();
	}

	public void AddTerm (string term)
	{
		if (m_terms == null)
			m_terms = new List<string>();
		m_terms.Add(term);
	}

	/// <summary>
	/// The string of the first added term that has a translation, else of the label's key, with the
	/// replacement pairs applied.
	/// </summary>
	public string GetBestMatchTranslation ()
	{
		string best = null;
		if (m_terms != null)
			foreach (string term in m_terms)
			{
				string s = TorvaBexLocalizedTextLord.i.GetString(term);
				if (s != term)
				{
					best = s;
					break;
				}
			}
		best ??= TorvaBexLocalizedTextLord.i.GetString(localizationKey);
		if (m_replacementPairs != null)
			foreach (TorvaBexReplacementPair pair in m_replacementPairs)
				best = best.Replace(pair.searchKey, pair.replaceKey);
		return best;
	}

	/// <summary>Shows the best match translation on the label.</summary>
	public void Setup ()
	{
		Init();
		string text = GetBestMatchTranslation();
		if (textMeshProUGUI != null)
			textMeshProUGUI.text = text;
		else if (textMeshPro != null)
			textMeshPro.text = text;
		else if (textMesh != null)
			textMesh.text = text;
		else if (unityUIText != null)
			unityUIText.text = text;
	}

	/// <summary>Shows the key's string with each argument in its "{0}", "{1}", ... slot.</summary>
	public void UpdateTextFromKey (params string[] args)
	{
		Localize();
		if (args.Length == 0)
			return;
		string text = TorvaBexLocalizedTextLord.i.GetString(localizationKey);
		for (int n = 0; n < args.Length; n++)
			text = text.Replace("{" + n + "}", args[n]);
		SetString(text);
	}

	/// <summary>Shows the best match translation with each placeholder replaced by its text.</summary>
	public void SetupWithRefPlaceholderPairs (Placeholder[] placeholders)
	{
		if (m_replacementPairs == null)
			m_replacementPairs = new List<TorvaBexReplacementPair>();
		foreach (Placeholder p in placeholders)
			m_replacementPairs.Add(new TorvaBexReplacementPair { textToBeReplaced = p.placeholder, text = p.replacement });
		Setup();
	}
}
