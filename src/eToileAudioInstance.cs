/*
 * One playing sound of the game's audio actions, which the menus can stop (with a fade or at once).
 */
namespace eToile.Audio
{
    public class eToileAudioInstance
    {
        public string id;
        public bool isPlaying = true;

        public eToileAudioInstance(string id)
        {
            this.id = id;
        }

        public void Stop(bool fadeOut)
        {
            isPlaying = false;
        }
    }
}
