/*
 * A placeholder in a localized string (such as "<Gift_Name>") and the text that replaces it.
 */
public class Placeholder
{
    public string placeholder;
    public string replacement;

    public Placeholder(string placeholder, string replacement)
    {
        this.placeholder = placeholder;
        this.replacement = replacement;
    }
}
