/*
 * The conversation under way: its state and the abbreviated name of the mission it belongs to.
 */
public class Conversation
{
    public enum State
    {
        Unstarted_Object,
        Running,
        Complete_Object,
    }

    public State MainState = State.Unstarted_Object;
    public string MissionAbbreviatedName = "";
}
