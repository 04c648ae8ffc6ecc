/*
 * Stages a miracle's dialogue; the menus ask whether one is running and can end it.
 */
using UnityEngine;

public class MiracleDialogueRig : MonoBehaviour
{
    static MiracleDialogueRig s_instance;
    public bool _inMiracleDialogue;

    public static MiracleDialogueRig Instance()
    {
        if (s_instance == null)
            s_instance = FindObjectOfType<MiracleDialogueRig>();
        return s_instance;
    }

    public bool IsInMiracleDialogue() => _inMiracleDialogue;
    public void EndMiracleDialogue() => _inMiracleDialogue = false;
}
