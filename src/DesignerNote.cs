/*
 * Marks spots in a scene with designer notes that carry a review status. In the editor each note
 * draws a sphere coloured by its status. When selected, it also sphere-casts along its forward
 * axis to show what it points at. Static helpers collect every note in the loaded scenes to set or
 * check the status of all of them at once.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using TMPro;

public class DesignerNote : MonoBehaviour
{
    public const int NOTE_WORLD_CHARACTER_MAX = 80;
    public const int NOTE_WORLD_TEXT_SIZE = 10;

    /// <summary>
    /// Values are spaced by ten, with Unaddressed at zero; GetGizmoColor gives a colour only to
    /// these four values.
    /// </summary>
    public enum Status
    {
        Unaddressed,
        InProgress = 10,
        NeedsReview = 20,
        Complete = 30,
    }

    #region PUBLIC VARS

    public Status noteStatus;
    [TextArea] public string noteText;
    public float rayDistance;
    public float circleRadius;
    public bool _useFolderStructure;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetAllStatus(Status newStatus, bool active)
    {
        DesignerNote[] notes = GetAllDesignerNotes();
        foreach (DesignerNote note in notes)
        {
            note.noteStatus = newStatus;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static DesignerNote[] GetAllDesignerNotes()
    {
        // FindObjectsOfType skips inactive objects by default, so notes on disabled objects are
        // left out of every static helper.
        DesignerNote[] notes = FindObjectsOfType<DesignerNote>();
        return notes;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool GetAllStatus(Status newStatus)
    {
        // Starts true and is only cleared on a mismatch, so with no notes in the scene the result
        // is true.
        bool status = true;
        DesignerNote[] notes = GetAllDesignerNotes();
        foreach (DesignerNote note in notes)
        {
            if (note.noteStatus != newStatus) { status = false; }
        }
        return status;
    }
    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnValidate()
    {
        return;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDrawGizmos()
    {
        GizmosHelper.DrawSphere(transform.position, 0.2f, GetGizmoColor(), sceneViewOnly: true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Color GetGizmoColor()
    {
        switch (noteStatus)
        {
            case Status.Unaddressed:
                return Color.magenta;
            case Status.InProgress:
                return Color.cyan;
            case Status.NeedsReview:
                return Color.yellow;
            case Status.Complete:
                return Color.green;
        }

        // Reached only for values outside the four named statuses, such as an integer cast like
        // (Status)5.
        return Color.white;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDrawGizmosSelected()
    {
        Vector3 startPos = transform.position;
        Vector3 forward = transform.forward;
        Ray ray = new Ray(startPos, forward);
        GizmosHelper.DrawSphere(transform.position, 0.2f, GetGizmoColor());

        // Casts a sphere of circleRadius from the note along its forward axis, ignoring triggers.
        // On a hit the line stops at the impact distance and the wire sphere sits on the contact
        // point; otherwise both reach the full rayDistance.
        if (Physics.SphereCast(ray, circleRadius, out RaycastHit hit, rayDistance, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore))
        {
            GizmosHelper.DrawRay(ray, hit.distance, GetGizmoColor());
            GizmosHelper.DrawWireSphere(hit.point, circleRadius, GetGizmoColor());
        }
        else
        {
            GizmosHelper.DrawRay(ray, rayDistance, GetGizmoColor());
            GizmosHelper.DrawWireSphere(ray.GetPoint(rayDistance), circleRadius, GetGizmoColor());
        }
    }


}
