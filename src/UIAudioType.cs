/*
 * The kinds of UI sound the UI audio manager plays.
 */
public class UIAudioType
{
	public enum ACTIONSFX_TYPE
	{
		UI_SELECT,
	}
}
