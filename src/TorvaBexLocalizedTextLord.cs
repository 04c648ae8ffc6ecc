/*
 * Shared registry of localized labels, reached through the static field. Labels add and remove
 * themselves, and OnLanguageSet localizes every registered entry again and changes its font, skipping nulls. It also
 * holds the font library and language index that labels read when choosing fonts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manages the localization logic, text localization, font localization of a scenes
/// </summary>
public class TorvaBexLocalizedTextLord{

public static TorvaBexLocalizedTextLord i = new TorvaBexLocalizedTextLord();
	public List<TorvaBexLocalizedTextObject_Interface> m_localizedTexts = new List<TorvaBexLocalizedTextObject_Interface>();
	public TorvaBexLocalizedText_FontLib fontLib =  null;
	public string m_lastlanguage;
	public int langIndex;
	
	
	public static TorvaBexLocalizedTextLord GetInstance ()
	{
		return i;
	}

	
	public void AddText (TorvaBexLocalizedTextObject_Interface text)
	{
		m_localizedTexts.Add(text);
	}
	
	public void RemoveText (TorvaBexLocalizedTextObject_Interface text)
	{
        // List.Remove takes out only the first match, so a label added twice stays registered
        // once.
        m_localizedTexts.Remove(text);
	}

	
	/// <summary>
	/// Called when Localization occurs
	/// </summary>
	public void OnLanguageSet ()
	{
        foreach (var text in m_localizedTexts)
        {

			if(text==null)
				continue;
			
			text.Localize();
			text.ChangeFont();
        }
		m_lastlanguage = currentLanguage;
	}
	
	/// <summary>
	/// Resolves the enum value to actual int index of the in game language 
	/// </summary>
	public int GetLangIndex (string lang)
	{
		return 0;
	}

	public const string ENGLISH = TorvaBexLocalizedText_FontLib.LocalizedLangauges.ENGLISH;
	public const string PORTUGUESE = TorvaBexLocalizedText_FontLib.LocalizedLangauges.PORTUGUESE;
	public const string PORTUGUESE_BR = TorvaBexLocalizedText_FontLib.LocalizedLangauges.PORTUGUESE_BR;
	public string currentLanguage = ENGLISH;
	Dictionary<string, string> m_strings;
	string m_stringsLanguage;

	/// <summary>
	/// Looks the key up in the string table of the current language (Resources/Localization/&lt;language&gt;,
	/// a JSON object of key to text); a key without an entry comes back as it is.
	/// </summary>
	public string GetString (string key)
	{
		if (string.IsNullOrEmpty(key))
			return "";
		if (m_strings == null || m_stringsLanguage != currentLanguage)
		{
			m_stringsLanguage = currentLanguage;
			TextAsset table = Resources.Load<TextAsset>("Localization/" + currentLanguage);
			m_strings = table != null ? Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(table.text) : null;
			m_strings ??= new Dictionary<string, string>();
		}
		return m_strings.TryGetValue(key, out string text) ? text : key;
	}

	/// <summary>
	/// Index in the font library of the font that overrides the given language, or -1 when it has none.
	/// </summary>
	public int GetFontLibraryIndexOverrideFromLocalizedLanguage (string language)
	{
		return fontLib == null || fontLib.overrideLanguages == null ? -1 : System.Array.IndexOf(fontLib.overrideLanguages, language);
	}
	
	
	

}
