/*
 * The language texts are shown in.
 */
public static class LocalizationManager
{
    public static string currentLocale = "en";

    public static void UpdateLocale(string locale) => currentLocale = locale;
}
