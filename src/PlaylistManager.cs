/*
 * Runs the game's playlists: dialogue pushes queue on the dialogue runner and play one at a time,
 * each recorded as the dialogue state; objectives queue on their own runner.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlaylistManager
{
    public class PlaylistRunner
    {
        public Queue<DialoguePush> queue = new Queue<DialoguePush>();
        // The push playing now.
        public DialoguePush _currentPlaythrough;

        public void ClearPlaylist()
        {
            queue.Clear();
            _currentPlaythrough = null;
        }
    }

    // The push played last, replayed when a level is set up again.
    public DialoguePush _dp_asPlayed;
    public PlaylistRunner _dialoguePlaylistRunner = new PlaylistRunner();
    public PlaylistRunner _objectivesPlaylistRunner = new PlaylistRunner();

    // Queues push; playNow puts it at the head of the queue; clearFirst empties the queue before.
    public void EnqueueDialoguePush(MonoBehaviour owner, IPlaylistAction action, bool playNow, bool clearFirst = false)
    {
        if (!(action is DialoguePush push)) { action?.Run(); return; }
        if (clearFirst) _dialoguePlaylistRunner.ClearPlaylist();
        if (playNow)
        {
            var rest = _dialoguePlaylistRunner.queue.ToArray();
            _dialoguePlaylistRunner.queue.Clear();
            _dialoguePlaylistRunner.queue.Enqueue(push);
            foreach (var p in rest) _dialoguePlaylistRunner.queue.Enqueue(p);
        }
        else _dialoguePlaylistRunner.queue.Enqueue(push);
    }

    public void Clear()
    {
        _dialoguePlaylistRunner.ClearPlaylist();
        _objectivesPlaylistRunner.ClearPlaylist();
        _dp_asPlayed = null;
    }

    // Plays the next queued push, one a frame.
    public void Update()
    {
        PlaylistRunner r = _dialoguePlaylistRunner;
        r._currentPlaythrough = null;
        if (r.queue.Count == 0) return;
        r._currentPlaythrough = r.queue.Dequeue();
        _dp_asPlayed = r._currentPlaythrough;
        State.Instance.PushState(new DialogueMemento { push = r._currentPlaythrough });
    }
}
