/*
 * A plain, non-component localized label that writes the lord's string for its key into whichever
 * TextMeshPro reference is set, the UI one first. SetKey stores the key and localizes again at
 * once.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TorvaBexLocalizedTextObject:TorvaBexLocalizedTextObject_Interface
{
	
	//only 1 is assumed to be used
	public TextMeshProUGUI textMeshProUGUI;
	public TextMeshPro textMeshPro;

	public string localizationKey;
	public int m_fontIndex = -1;



	public void Localize()
	{
		if (textMeshProUGUI != null)
			textMeshProUGUI.text = TorvaBexLocalizedTextLord.i.GetString(localizationKey);
		else if (textMeshPro != null)
			textMeshPro.text = TorvaBexLocalizedTextLord.i.GetString(localizationKey);
	}

	public void SetKey(string key)
	{
		localizationKey = key;
		Localize();
	}

	public void ChangeFont()
	{
	}



}
