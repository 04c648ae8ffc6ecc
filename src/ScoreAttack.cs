/*
 * The score attack mode: whether a score attack run is under way.
 */
public class ScoreAttack
{
    public static ScoreAttack Instance = new ScoreAttack();

    public bool scoreAttackRunning;

    public bool CurrentScoreAttackExists()
    {
        return scoreAttackRunning;
    }
}
