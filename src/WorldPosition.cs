/*
 * The fixed points relative to an object that effects are placed at.
 */
public enum WorldPosition
{
    Center,
    Front_Core,
    Top,
}
