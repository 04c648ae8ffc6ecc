/*
 * The missing half of the dialogue stage: finds the actor slot that plays an actor variant
 * ("Left", "Left_Alt", "Right", "Right_Alt").
 */
public partial class MenuDialogueStage
{
    public MenuScreenDialogueActor GetActorByVariant(string variant)
    {
        switch (variant)
        {
            case "Left_Alt":
                return _actorLeft_Alt;
            case "Right":
                return _actorRight;
            case "Right_Alt":
                return _actorRight_Alt;
            default:
                return _actorLeft;
        }
    }
}
