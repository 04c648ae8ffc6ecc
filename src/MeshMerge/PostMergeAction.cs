using System;

namespace MeshMerge {
    [Serializable]
    public enum PostMergeAction {
        TagAsEditorOnly,            // built object will be removed in the built game, but this isn't reversible
        DisableRenderer,            // renderers will be disabled using isVisible = false, mesh colliders untouched
        DisableGameObject,          // gameobject will be removed using SetActive(false), including all mesh colliders
        DisableGameObjectAndTagAsEditorOnly, // gameobject will be removed using SetActive(false), and the object will be tagged as EditorOnly when built
    }
}
