/*
 * The player's time: DoSlowmo slows the game for a number of frames, then restores full speed.
 */
using UnityEngine;

namespace DarkMatter
{
    public class PlayerTime : MonoBehaviour
    {
        public const float SLOWMO_SCALE = 0.2f;
        public static PlayerTime _instance;
        public int _slowmoFrames;

        public static PlayerTime Get()
        {
            if (_instance == null)
            {
                _instance = new GameObject("PlayerTime").AddComponent<PlayerTime>();
            }
            return _instance;
        }

        public void DoSlowmo(int frames)
        {
            _slowmoFrames = frames;
            Time.timeScale = SLOWMO_SCALE;
        }

        public void Update()
        {
            if (_slowmoFrames > 0 && --_slowmoFrames == 0)
            {
                Time.timeScale = 1f;
            }
        }
    }
}
