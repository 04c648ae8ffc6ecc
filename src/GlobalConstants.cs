/*
 * Constants shared by the menus: the delay before a restart or screen change, and the name of
 * the animator state that plays a panel out.
 */
public static class GlobalConstants
{
    public const float restartDelay = 1f;
    public const string ANIM_OUT = "OUT";
}
