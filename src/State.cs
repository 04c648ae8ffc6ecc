/*
 * The stack of dialogue states the hub has played through, newest on top.
 */
using System.Collections.Generic;

public class State
{
    public static State Instance { get; } = new State();

    public Stack<DialogueMemento> states = new Stack<DialogueMemento>();

    public void PushState(DialogueMemento memento) => states.Push(memento);

    public DialogueMemento CurrentDialogueState() => states.Count > 0 ? states.Peek() : new DialogueMemento();

    public bool TryPopState(out DialogueMemento memento) => states.TryPop(out memento);
}
