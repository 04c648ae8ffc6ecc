/*
 * The kinds of level tag.
 */
public enum LevelTagType
{
    EnvTag
}
