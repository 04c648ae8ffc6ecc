/*
 * One outfit variation of an actor: its type names the sprite set the actor is drawn with.
 */
public class VariationData
{
    public string type = "";
}
