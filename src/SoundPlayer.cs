/*
 * Plays an object's sounds by ID and remembers which of them are playing; DoesIDAlreadyExist
 * tells whether any sound player is already playing that ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    public static readonly HashSet<string> _playingIDs = new HashSet<string>();
    public readonly HashSet<string> _playing = new HashSet<string>();

    public static bool DoesIDAlreadyExist(string id)
    {
        return id != null && _playingIDs.Contains(id);
    }

    public bool Play(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return false;
        }
        AudioManager.PlayAudio(id, false);
        _playing.Add(id);
        _playingIDs.Add(id);
        return true;
    }

    public bool Play(string id, Vector3 position, bool loop, Object owner)
    {
        return Play(id);
    }

    public bool TryPlayWithID(string id)
    {
        return Play(id);
    }

    public void Stop(string id)
    {
        _playing.Remove(id);
        _playingIDs.Remove(id);
    }

    public void OnDestroy()
    {
        _playingIDs.ExceptWith(_playing);
    }
}
