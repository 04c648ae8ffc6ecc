/*
 * An ordered list of playlist steps a level or the hub plays: dialogue pushes and actions. It counts
 * as initialized once its steps are loaded.
 */
using System.Collections.Generic;

[System.Serializable]
public class Playlist
{
    public string id;
    // When set, the runner keeps the playlist while clearing others.
    public bool notClearableByRunner;
    public List<IPlaylistAction> data = new List<IPlaylistAction>();

    public bool hasInitialized => data != null;

    public Playlist() { }

    public Playlist(IPlaylistAction[] actions) { data = new List<IPlaylistAction>(actions); }

    public void AddAction(IPlaylistAction action) => data.Add(action);
}
