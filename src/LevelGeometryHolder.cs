/*
 * Marks a root object as the art or blockout geometry of a level and registers it with the scene's
 * Level on Start. It owns a child container for hidden objects, which is created on demand. Reset
 * rebuilds that container after clearing the children.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class LevelGeometryHolder : MonoBehaviour
{
    public const string ID_HIDDEN_HOLDER = "Hidden Objects";

    public enum Type
    {
        None,
        LevelArt,
        LevelBlockout,
    }

    public enum Mode
    {
        Normal,
        ShowAll,
        HideAll,
    }

    public Type holderType = Type.None;
    public Mode currentMode = Mode.Normal;

    [SerializeField] public GameObject hiddenHolder;
    public GameObject HiddenHolder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            if (hiddenHolder == null)
            {
                // A temporary object is cloned under this transform and then destroyed, so only
                // the parented clone remains; Instantiate gives it a "(Clone)" name suffix.
                GameObject go = new GameObject(ID_HIDDEN_HOLDER);
                hiddenHolder = Instantiate(go, transform);
                if (Application.isPlaying) { Destroy(go); } else { DestroyImmediate(go); }
            }
            return hiddenHolder;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        Level l = FindObjectOfType<Level>();
        if (l != null)
        {
            // None registers nothing, and a later holder of the same type overwrites the earlier
            // one on the Level.
            switch (holderType)
            {
                case Type.LevelArt:
                    l.geometryArt = this;
                    break;
                case Type.LevelBlockout:
                    l.geometryBlockout = this;
                    break;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetMode(Mode newMode)
    {
        if (currentMode == newMode) { return; }
        currentMode = newMode;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Reset()
    {
        this.RemoveAllChildren();
        // Clearing the field first forces the getter to create a fresh container.
        hiddenHolder = null;
        hiddenHolder = HiddenHolder;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnValidate()
    {
        return;
    }
}
