/*
 * An asset that can be created from the editor's asset menu and holds a list of materials used for
 * mesh merging.
 */
using UnityEngine;

namespace MeshMerge {
    [CreateAssetMenu(fileName = "MeshMergeConfig", menuName = "Mesh Merge/Mesh Merge Config")]
    public class MeshMergeConfig : ScriptableObject {
        public Material[] Materials;
    }
}
