/*
 * Shows and hides a scene object tied to a wave by driving the EditorMoveableCubeObject on its
 * holder, or on this object when no holder is set. Setup forces the holder hidden, and Spawn
 * restores its editor state after a delay. Despawn either returns the holder to its editor
 * visibility or deactivates this object.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyWaveSpecificObject : MonoBehaviour
{
	public string id;
	public GameObject holder;
	public GameObject Holder
	{
		get
		{
			if (holder != null) return holder;
			else return this.gameObject;
		}
	}

	public bool _spawned;

	[Tooltip("If unchecked, these objects will never despawn")]
	public bool despawnAtEndOfWave;

	#region Spawning
	public void EditorSetup()
    {
        if (holder != null)
		{
			var emco = holder.GetComponent<EditorMoveableCubeObject>();
			// Expects the holder to carry an EditorMoveableCubeObject, whose editor visibility
			// decides whether the holder starts active.
			holder.SetActive(emco.Visibility == EditorMoveableCubeObject.VisibilityType.Visible);
		}
    }

	public void Setup()
	{
		if (holder != null)
		{
			var emco = holder.GetComponent<EditorMoveableCubeObject>();
			emco?.OverrideVisibility(EditorMoveableCubeObject.VisibilityType.AlwaysHidden);
		}

		_spawned = false;
	}

	public void Spawn( float delay )
	{
		if (this.gameObject == null) return;
		DOVirtual.DelayedCall( delay, () =>
        {
            var emco = holder?.GetComponent<EditorMoveableCubeObject>();
            emco?.ResetToEditorState();
        } );
	}

	public void Despawn( float delay )
	{
		if (this.gameObject == null || !gameObject.activeInHierarchy) return;
		DOVirtual.DelayedCall( delay, () =>
        {
            if (holder != null)
	        {
		        var emco = holder.GetComponent<EditorMoveableCubeObject>();
		        // Visibility is read before ResetToEditorState, so the override below restores the
		        // earlier state: Visible stays visible and anything else becomes AlwaysHidden.
		        bool newActive = emco != null && (emco.Visibility == EditorMoveableCubeObject.VisibilityType.Visible);

		        emco?.ResetToEditorState();
		        emco?.OverrideVisibility(
			        newActive ? EditorMoveableCubeObject.VisibilityType.Visible : EditorMoveableCubeObject.VisibilityType.AlwaysHidden);
	        }
            else this.gameObject.SetActive( false );
                _spawned = false;
        } );
	}

	public void OnValidate()
    {
		// A missing holder defaults to this object, so the holder lookups above then act on this
		// object.
		if (holder == null) holder = this.gameObject;
    }
	#endregion
}
