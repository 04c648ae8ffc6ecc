/*
 * A playlist step that runs a callback.
 */
using System;

public class PlaylistAction : IPlaylistAction
{
    public Action action;

    public PlaylistAction(Action action) { this.action = action; }

    public void Run() => action?.Invoke();
}
