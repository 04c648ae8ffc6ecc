/*
 * Shortcut to the dialogue's audio cues: AHAM.A.ed gives the emote effect sounds, each played
 * through the audio toolkit by its audio ID.
 */
public class AHAM
{
    public class AudioCue
    {
        public string audioID;

        public AudioCue(string audioID)
        {
            this.audioID = audioID;
        }

        public void Play()
        {
            ClockStone.AudioController.Play(audioID);
        }
    }

    public class EmoteDirector
    {
        public AudioCue EmoteFXJumpDown()
        {
            return new AudioCue("EMOTEFX_JUMP_DOWN");
        }
    }

    public static AHAM A = new AHAM();

    public EmoteDirector ed = new EmoteDirector();
}
