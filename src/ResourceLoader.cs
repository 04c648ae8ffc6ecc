/*
 * Loads the game's data files from Resources: an interactable's (weapon's) data is the text asset
 * named after its ID under Interactables/.
 */
using UnityEngine;

public static class ResourceLoader
{
    public const string INTERACTABLES_PATH = "Interactables/";

    public static TextAsset GetInteractableTextAsset(string id)
    {
        return Resources.Load<TextAsset>(INTERACTABLES_PATH + id);
    }
}
