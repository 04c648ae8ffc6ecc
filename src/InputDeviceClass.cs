/*
 * The kinds of input device that bindings are shown and rebound for, one column each in the
 * control mapper.
 */
namespace GameInput
{
    public enum InputDeviceClass
    {
        Keyboard,
        Mouse,
        Gamepad,
    }
}
