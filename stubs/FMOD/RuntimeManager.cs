// Stand-in for FMODUnity.RuntimeManager (FMOD for Unity): no FMOD Studio system; one-shot events are recorded with where they were played, and bank unloads are counted.
using System.Collections.Generic;
using UnityEngine;

namespace FMODUnity
{
    public static class RuntimeManager
    {
        /// <summary>One event fired by PlayOneShot (stand-in record).</summary>
        public struct OneShot
        {
            public string path;
            public Vector3 position;
            public float time;
        }

        /// <summary>Every one-shot event played since start (stand-in record: tests read and clear it).</summary>
        public static readonly List<OneShot> playedOneShots = new List<OneShot>();

        /// <summary>How many times UnloadAllBanks ran (stand-in record).</summary>
        public static int unloadAllBanksCount { get; private set; }

        public static void PlayOneShot(string path, Vector3 position = default) =>
            playedOneShots.Add(new OneShot { path = path ?? "", position = position, time = Time.unscaledTime });

        public static void UnloadAllBanks() => unloadAllBanksCount++;
    }
}
