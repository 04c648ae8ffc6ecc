/*
 * Story progression flags that achievements check.
 */
public class Progression
{
    public static Progression Instance = new Progression();

    public bool mission2;
}
