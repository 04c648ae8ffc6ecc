/*
 * The easing curves that eased movements and fades can follow.
 */
namespace AxKEasing
{
    public enum EaseType
    {
        Linear,
        EaseInQuad,
        EaseOutQuad,
        EaseInOutQuad,
        EaseInCubic,
        EaseOutCubic,
        EaseInOutCubic,
    }
}
