/*
 * Text variables of the dialogue: each names a token in the text (such as a gendered word), its
 * possible replacements and which option is chosen.
 */
using System.Collections.Generic;

public static class VariablesCore
{
    public class TextVariable
    {
        public string textVariable;
        public List<string> replacements = new List<string>();
        public int currentOption;
    }

    private static readonly Dictionary<string, TextVariable> _variables = new Dictionary<string, TextVariable>();

    public static Dictionary<string, TextVariable> GetVariablesList()
    {
        return _variables;
    }
}
