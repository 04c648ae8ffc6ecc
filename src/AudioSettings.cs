/*
 * How one sound is played: its volume, scaled by the global sound-effects volume that every
 * gameplay sound shares.
 */
public class AudioSettings
{
	public static float GlobalSoundEffectsVol = 1f;

	public float volume;

	public AudioSettings(float volume)
	{
		this.volume = volume;
	}
}
