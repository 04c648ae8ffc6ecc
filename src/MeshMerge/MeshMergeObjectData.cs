/*
 * A serializable struct that caches one source object's renderer, filter, GameObject, transform,
 * bounds and materials, together with the PostMergeAction chosen for it after merging.
 */
using System;
using UnityEngine;

namespace MeshMerge {
    [Serializable]
    public struct MeshMergeObjectData {
        public MeshRenderer meshRenderer;
        public MeshFilter meshFilter;
        public GameObject gameObject;
        public Transform transform;
        public Bounds bounds;
        public Material[] materials;
        public PostMergeAction postMergeAction;
    }
}
