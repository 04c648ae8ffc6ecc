/*
 * Text localized from its own first content: the text it starts with is its key, and Localize
 * writes that key's string.
 */
using TMPro;
using UnityEngine;

public class DynamicLocText : MonoBehaviour
{
	public string key;

	public void Localize()
	{
		TMP_Text text = GetComponent<TMP_Text>();
		if (text == null)
			return;
		if (string.IsNullOrEmpty(key))
			key = text.text;
		text.text = TorvaBexLocalizedTextLord.i.GetString(key);
	}
}
