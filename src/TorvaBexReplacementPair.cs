/// <summary>
/// Text to be replaced in a localized string, with an int or key parameter to replace it.
/// </summary>
public class TorvaBexReplacementPair
{
    public byte paramSet;
    public string textToBeReplaced;
    public int replacementParamInt;
    public string replacementParamKey;
}
