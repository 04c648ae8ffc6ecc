/*
 * Level tags: a tag is a kind and a name, as levels list them (environment tags by name).
 */
public static class LevelTags
{
    public struct Tag
    {
        public LevelTagType Type;
        public string Name;
    }

    public static Tag LevelTag(LevelTagType type, string name)
    {
        return new Tag { Type = type, Name = name };
    }
}
