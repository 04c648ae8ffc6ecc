/*
 * The saved form of a player location: a position and a rotation.
 */
using UnityEngine;

namespace Experimental
{
    public static class PlayerLocation
    {
        public struct FilePosition
        {
            public Vector3 position;
            public Quaternion rotation;
        }
    }
}
