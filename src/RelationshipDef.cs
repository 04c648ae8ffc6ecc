/*
 * One relationship level of a character: the text of its popup and the achievement it grants.
 */
using System;

[Serializable]
public class RelationshipDef
{
    public string PopupString = "";
    public Achievement AchievementData;
}
