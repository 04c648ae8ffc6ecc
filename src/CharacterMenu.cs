/*
 * The character screen's counts of gold medals won with each character, which set their
 * relationship levels.
 */
public static class CharacterMenu
{
    public static int goldMedalsMikey;
    public static int goldMedalsRaz;
    public static int goldMedalsViolet;
    public static int goldMedalsYellow;
    public static int goldMedalsRed;
    public static int goldMedalsGreen;
}
