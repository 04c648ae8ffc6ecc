/*
 * Plays sound effects at points while keeping bursts in check: no more than a few copies of one
 * sound start in the same frame.
 */
using System.Collections.Generic;
using UnityEngine;

public static class VolumeBurstChecker
{
    public const int MAX_COPIES_PER_FRAME = 3;
    public static readonly Dictionary<string, int> _playedThisFrame = new Dictionary<string, int>();
    public static int _frame = -1;

    public static bool PlaySFXAtPoint(string sfx, Vector3 position, float volume)
    {
        return PlaySFXAtPointRandomVol(sfx, position, volume, volume);
    }

    /// <summary>Plays the sound at a volume between min and max unless maxCopies (or the default cap) already started this frame.</summary>
    public static bool PlaySFXAtPointRandomVol(string sfx, Vector3 position, float minVolume, float maxVolume, int maxCopies = -1, object group = null)
    {
        if (string.IsNullOrEmpty(sfx))
        {
            return false;
        }
        if (_frame != Time.frameCount)
        {
            _frame = Time.frameCount;
            _playedThisFrame.Clear();
        }
        _playedThisFrame.TryGetValue(sfx, out int count);
        if (count >= (maxCopies > 0 ? maxCopies : MAX_COPIES_PER_FRAME))
        {
            return false;
        }
        _playedThisFrame[sfx] = count + 1;
        AudioManager.PlayAudio(sfx, false);
        return true;
    }
}
