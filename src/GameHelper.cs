/*
 * Geometry helpers for the 2D-on-3D play field.
 */
using UnityEngine;

namespace DarkMatter
{
    public static class GameHelper
    {
        /// <summary>A ray that starts at the position pushed back by depth and points into the field.</summary>
        public static Ray Get3Dfrom2DPosition(Vector3 position, float depth)
        {
            return new Ray(position - Vector3.forward * depth, Vector3.forward);
        }
    }
}
