/*
 * Indexes of the player's mouse buttons in PlayerCamera.mouseButtons.
 */
public static class PlayerMouseButton
{
    public const int LEFT = 0;
    public const int RIGHT = 1;
}
