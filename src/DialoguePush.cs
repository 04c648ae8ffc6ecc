/*
 * A playlist step that plays dialogue nodes on a channel, optionally holding the playlist until
 * they are done.
 */
using System.Collections.Generic;

[System.Serializable]
public class DialoguePush : IPlaylistAction
{
    public List<DialogueNode> data = new List<DialogueNode>();
    public bool waitForCompletion;
    public DIALOGUE_CHANNELS_FULL dialogueChannel;
    // Pushed from the debug console rather than by the game.
    public bool dlg_fromDebug;

    public void Run()
    {
        if (Game.Instance != null) Game.Instance.playlist.EnqueueDialoguePush(Game.Instance, this, true);
    }
}
