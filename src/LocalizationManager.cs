/*
 * The language texts are shown in.
 */
public static class LocalizationManager
{
    public static string currentLocale = "en";

    // Every label registered with the language lord follows (locale is one of its languages: English, Portuguese).
    public static void UpdateLocale(string locale)
    {
        currentLocale = locale;
        TorvaBexLocalizedTextLord lord = TorvaBexLocalizedTextLord.i;
        lord.currentLanguage = locale;
        lord.langIndex = lord.GetLangIndex(locale);
        lord.OnLanguageSet();
    }
}
