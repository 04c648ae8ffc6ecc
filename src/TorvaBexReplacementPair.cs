/// <summary>
/// Text to be replaced in a localized string, with an int or key parameter to replace it.
/// </summary>
public class TorvaBexReplacementPair
{
    public byte paramSet;
    public string textToBeReplaced;
    public int replacementParamInt;
    public string replacementParamKey;
    /// <summary>Literal replacement text; when set it wins over the parameters.</summary>
    public string text;

    public string searchKey => textToBeReplaced;
    // paramSet 0 replaces with the int parameter, any other value with the localized key parameter.
    public string replaceKey => text ?? (paramSet == 0 ? replacementParamInt.ToString() : TorvaBexLocalizedTextLord.i.GetString(replacementParamKey));
}
