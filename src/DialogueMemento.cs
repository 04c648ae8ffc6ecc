/*
 * A recorded dialogue state: the push that was playing, to restore it later.
 */
public class DialogueMemento
{
    public DialoguePush push;

    public bool IsEmpty() => push == null || push.data.Count == 0;
}
