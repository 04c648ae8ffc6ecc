/*
 * Input request bookkeeping: InputFrames counts the consecutive frames in which some keyboard
 * key or gamepad button has been held (0 when nothing is held), so a popup opened by a press can
 * tell that press from a new one.
 */
using UnityEngine;
using UnityEngine.InputSystem;

namespace Global
{
    public class ReqManager : MonoBehaviour
    {
        public static int InputFrames;

        private void Update()
        {
            bool held = (Keyboard.current != null && Keyboard.current.anyKey.isPressed)
                || (Gamepad.current != null && (Gamepad.current.buttonSouth.isPressed || Gamepad.current.buttonEast.isPressed || Gamepad.current.buttonWest.isPressed || Gamepad.current.buttonNorth.isPressed || Gamepad.current.startButton.isPressed));
            InputFrames = held ? InputFrames + 1 : 0;
        }
    }
}
