/*
 * The input device the player is using, or none known yet.
 */
public enum InputMethod
{
    INVALID,
    Keyboard,
    Controller
}
