/*
 * A serializable record of one merge group: its bounds, the data of its source objects, and the
 * merged GameObject with its renderer and filter.
 */
using System;
using UnityEngine;

namespace MeshMerge {
    [Serializable]
    public class MeshMergeGroupData {
        public MeshMergeBounds groupMergeBounds;
        public MeshMergeObjectData[] meshMergeObjects;
        public GameObject mergedMeshGameObject;
        public MeshRenderer mergedMeshRenderer;
        public MeshFilter mergedMeshfilter;
    }
}
