/*
 * The high score screen: SetLevel picks the level whose scores it lists.
 */
public class MenuScreenHighScores : MenuScreen
{
    public LevelData _level;

    public void SetLevel(LevelData level)
    {
        _level = level;
    }
}
