/*
 * Shared registry of localized labels, reached through the static field. Labels add and remove
 * themselves, and OnLanguageSet localizes every registered entry again, skipping nulls. It also
 * holds the font library and language index that labels read when choosing fonts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manages the localization logic, text localization, font localization of a scenes
/// </summary>
public class TorvaBexLocalizedTextLord{

public static TorvaBexLocalizedTextLord i;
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
        }
	
	}
	
	/// <summary>
	/// Resolves the enum value to actual int index of the in game language 
	/// </summary>
	public int GetLangIndex (string lang)
	{
		return 0;
	}
	
	
	

}
