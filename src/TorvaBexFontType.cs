/*
 * Font kinds that a language's menus are set in (the localization database answers which one a
 * language uses), so labels can pick the matching font.
 */
public class TorvaBexFontType
{
	public enum FontCategory
	{
		SANS,
		SERIF,
	}
}
