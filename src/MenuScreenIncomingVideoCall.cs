/*
 * The incoming video call screen shown after the credits; remembers whether the player has
 * already made the savior sequence choice.
 */
public class MenuScreenIncomingVideoCall : MenuScreen
{
    public bool saviorSeqenceChoice;
}
