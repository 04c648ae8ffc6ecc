/*
 * Holds the scene references and settings for merging meshes: the art root, the parent for merged
 * groups, a config, the bounds to merge within and a hidden cache of merged group data.
 */
using UnityEngine;

namespace MeshMerge
{
    public class MeshMergeManager : MonoBehaviour
    {
        public static string editorOnlyTag;
        public static string untagged;

        [SerializeField]
        public GameObject artRootObject;

        [SerializeField]
        public GameObject mergedMeshesGroupParent;

        [SerializeField]
        public MeshMergeConfig meshMergeConfig;

        public MeshMergeBounds[] meshMergeBounds;

        [HideInInspector]
        public MeshMergeGroupData[] MergedGroupDataCache;
    }
}
