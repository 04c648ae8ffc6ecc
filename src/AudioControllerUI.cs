/*
 * The interface sounds that menus ask the audio controller to play.
 */
public class AudioControllerUI
{
	public enum SFXUI
	{
		SFX_Error,
		SFX_UI_Scroll_Options,
	}
}
