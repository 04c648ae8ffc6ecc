/*
 * The game's global string variables by index; index 9 holds the current location.
 */
public static class GlobalGameVars
{
	public class VarArray
	{
		public string[] values = new string[16];

		public string GetValue(int index)
		{
			return values[index] ?? "";
		}

		public void SetValue(int index, string value)
		{
			values[index] = value;
		}
	}

	public const int CURRENT_LOCATION = 9;

	public static VarArray array = new VarArray();
}
