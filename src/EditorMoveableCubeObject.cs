/*
 * A level object placed in the editor: it remembers where and how visible it was placed, can be
 * shown or hidden over that (OverrideVisibility) and put back as placed (ResetToEditorState).
 */
using UnityEngine;

public class EditorMoveableCubeObject : MonoBehaviour
{
    public enum VisibilityType
    {
        Visible,
        Hidden,
        AlwaysHidden,
    }

    public VisibilityType editorVisibility;
    public VisibilityType _overrideVisibility;
    public bool _hasOverride;
    public bool _recorded;
    public Vector3 _editorPosition;
    public Quaternion _editorRotation;

    public VisibilityType Visibility
    {
        get { return _hasOverride ? _overrideVisibility : editorVisibility; }
    }

    public void Awake()
    {
        RecordEditorState();
    }

    public void RecordEditorState()
    {
        if (!_recorded)
        {
            _recorded = true;
            _editorPosition = transform.localPosition;
            _editorRotation = transform.localRotation;
        }
    }

    public void OverrideVisibility(VisibilityType visibility)
    {
        RecordEditorState();
        _hasOverride = true;
        _overrideVisibility = visibility;
        gameObject.SetActive(visibility == VisibilityType.Visible);
    }

    public void ResetToEditorState()
    {
        RecordEditorState();
        transform.localPosition = _editorPosition;
        transform.localRotation = _editorRotation;
        _hasOverride = false;
        gameObject.SetActive(editorVisibility == VisibilityType.Visible);
    }
}
