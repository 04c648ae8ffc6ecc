/*
 * The animations a credits row can play.
 */
public enum AnimationType
{
    IDLE,
    POPUP_SHORT,
    POPUP_LONG,
    ADDITIONAL_LINE,
}
