/*
 * Writes the lord's string for its label key into a TextMeshPro UI text each time SetText is
 * called.
 */
using UnityEngine;
using TMPro;

public class LocalizedTextMeshProUI : MonoBehaviour, TorvaBexLocalizedTextObject_Interface
{
    public TextMeshProUGUI text;

    public string labelLocalizationKey;
    public void Awake ()
	{
        TorvaBexLocalizedTextLord.i.AddText(this);
    }
	public void OnDestroy()
    {
        TorvaBexLocalizedTextLord.i.RemoveText(this);
	}

    public void SetText ()
	{
        text.text = TorvaBexLocalizedTextLord.i.GetString(labelLocalizationKey);
    }

    public void Localize () => SetText();

    public void SetKey (string key)
    {
        labelLocalizationKey = key;
        SetText();
    }

    // The language's font from the lord's library; a language without one keeps the label's font.
    public void ChangeFont ()
    {
        if (StringTableManager.CurrentLanguageFontAsset != null)
            text.font = StringTableManager.CurrentLanguageFontAsset;
    }
}
