/*
 * What a beam weapon's AI is doing: idle, warning before it fires, or firing.
 */
public enum eBeamAIMode
{
    idle,
    warning,
    firing
}
