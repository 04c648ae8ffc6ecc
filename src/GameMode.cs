/*
 * The kinds of run: a normal level run or a level rush.
 */
public enum GameMode
{
    Normal,
    LevelRush
}
