/*
 * Current language's font, as the localization lord's font library holds it (null when the
 * language has none, so labels keep their own font).
 */
using TMPro;

public static class StringTableManager
{
	public static TMP_FontAsset CurrentLanguageFontAsset
	{
		get
		{
			TorvaBexLocalizedTextLord lord = TorvaBexLocalizedTextLord.i;
			if (lord == null || lord.fontLib == null || lord.langIndex < 0 || lord.langIndex >= lord.fontLib.fontAssets.Length)
				return null;
			return lord.fontLib.fontAssets[lord.langIndex];
		}
	}
}
