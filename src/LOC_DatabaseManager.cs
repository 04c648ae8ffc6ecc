/*
 * Localized text for the menus: GetText looks a key up in the current language's string table
 * and fills its {0}, {1}, ... with the arguments; GetDBID is the current language's index and
 * GetFontTypeForMenus the font family its menus use (sans where the language overrides fonts).
 */
public class LOC_DatabaseManager
{
	public static LOC_DatabaseManager instance = new LOC_DatabaseManager();

	public string GetText(string key, params object[] args)
	{
		string text = TorvaBexLocalizedTextLord.i.GetString(key);
		return args == null || args.Length == 0 ? text : string.Format(text, args);
	}

	public int GetDBID()
	{
		return TorvaBexLocalizedTextLord.i.GetLangIndex(TorvaBexLocalizedTextLord.i.currentLanguage);
	}

	public TorvaBexFontType.FontCategory GetFontTypeForMenus(int dbID)
	{
		return TorvaBexLocalizedTextLord.i.GetFontLibraryIndexOverrideFromLocalizedLanguage(TorvaBexLocalizedTextLord.i.currentLanguage) >= 0 ? TorvaBexFontType.FontCategory.SANS : TorvaBexFontType.FontCategory.SERIF;
	}
}
