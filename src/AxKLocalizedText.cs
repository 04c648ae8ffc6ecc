/*
 * A localized text whose string takes named variables: each entry of variables.rawVariables
 * replaces "{name}" in the looked-up string when Localize runs. SetOverrideText shows a literal
 * string instead of the key's.
 */
using System.Collections.Generic;

public class AxKLocalizedText : TorvaBexLocalizedText, TorvaBexLocalizedTextObject_Interface
{
	public class Variables
	{
		public Dictionary<string, object> rawVariables = new Dictionary<string, object>();
	}

	public Variables variables = new Variables();

	public new void Localize()
	{
		textPieceClear();
		foreach (KeyValuePair<string, object> pair in variables.rawVariables)
		{
			textPieceAdd(pair.Key, pair.Value?.ToString());
		}
		base.Localize();
	}

	public void SetOverrideText(string text)
	{
		SetString(text);
	}
}
