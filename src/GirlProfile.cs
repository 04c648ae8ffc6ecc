/*
 * A character's profile; GirlID names the characters.
 */
public class GirlProfile
{
    public enum GirlID { Abby, Lulu, Genie, Yorme, Rumiko, Black, Galleria, Mercy, Sunny, Mikey, Jack, Yuki, Kayenne, Nidhogg }
}
