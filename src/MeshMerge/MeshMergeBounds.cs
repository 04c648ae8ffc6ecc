/*
 * A volume placed in the level that groups the art meshes inside it into one merged mesh.
 */
using UnityEngine;

namespace MeshMerge
{
    public class MeshMergeBounds : MonoBehaviour
    {
    }
}
