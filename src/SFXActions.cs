/*
 * Named sound actions of the game. PauseLoop is the loop that plays while the game is paused:
 * PauseLoop(true) answers the loop that is playing (null when none), PauseLoop(false) starts it.
 */

namespace eToile.Audio
{
    public static class SFXActions
    {
        public const string PAUSE_LOOP_ID = "SFX_Pause_Loop";
        static eToileAudioInstance s_pauseLoop;

        public static eToileAudioInstance PauseLoop(bool existingOnly)
        {
            if (s_pauseLoop != null && !s_pauseLoop.isPlaying)
                s_pauseLoop = null;
            if (s_pauseLoop == null && !existingOnly)
            {
                s_pauseLoop = new eToileAudioInstance(PAUSE_LOOP_ID);
                MenuSoundController.TriggerSFX(PAUSE_LOOP_ID);
            }
            return s_pauseLoop;
        }
    }
}
