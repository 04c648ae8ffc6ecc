/*
 * The kinds of actor: an ordinary character, or an insight one whose colours drive the insight effects.
 */
public enum ActorType
{
	Default,
	Insight
}
