/*
 * The achievements the game awards.
 */
public enum ACHIEVEMENT_NAMES
{
    NONE,
    NA_FINISH_FIRST,
}
