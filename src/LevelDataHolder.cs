/*
 * The level a map button stands for: its internal name, its number and its title on the map.
 */
using System;

[Serializable]
public class LevelDataHolder
{
    public string LevelInternalName = "";
    public int LevelID;
    public string TitleMap = "";
}
