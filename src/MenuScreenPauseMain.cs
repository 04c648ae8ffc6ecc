/*
 * The pause menu's main screen; ScreenName names its tabs.
 */
public class MenuScreenPauseMain : MenuScreen
{
	public enum ScreenName
	{
		MAIN,
		STATUS,
		RELATIONSHIP,
	}
}
