/*
 * Writes the lord's string for its label key into a TextMeshPro UI text each time SetText is
 * called.
 */
using UnityEngine;
using TMPro;

public class LocalizedTextMeshProUI : MonoBehaviour
{
    public TextMeshProUGUI text;

    public string labelLocalizationKey;
    public void Awake ()
	{
    }
	public void OnDestroy()
    {

	}

    public void SetText ()
	{
        text.text = TorvaBexLocalizedTextLord.i.GetString(labelLocalizationKey);
    }
}
