/*
 * The game's log: writes its messages to the engine log.
 */
using UnityEngine;

namespace eTouch
{
    public static class LogHelper
    {
        public static void Log(string message)
        {
            Debug.Log(message);
        }
    }
}
