/*
 * Lookup asset for dialogue content covering actors, stories, locations, cutscenes, fullscreen
 * images, mini CGs, items and effects. Each kind is kept as a serialized list paired with a
 * string-keyed dictionary. Each kind has a Get method that takes a string id. Initialize is the
 * one method without an id, and GetStoryJSON returns a string rather than an asset.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adds this path to the Create asset menu and names new files dialoguedata.asset by default.
/// </summary>
[CreateAssetMenu(fileName = "dialoguedata.asset", menuName = "Alice/Dialogue Data")]
public class DialogueData : ScriptableObject
{
    public List<ActorData> actorData;
    /// <summary>
    /// Unity does not serialize Dictionary fields, so this and every dictionary below are null each
    /// time the asset is loaded. They must be assigned in code before anything reads them.
    /// </summary>
    public Dictionary<string, ActorData> _actorDict;

    public List<StoryAsset> storyAssets;
    /// <summary>
    /// Unlike the other pairs, the value type here (TextAsset) differs from the list's element type
    /// (StoryAsset).
    /// </summary>
    public Dictionary<string, TextAsset> _storyDict;


    public List<LocationData> locationData;
    public Dictionary<string, LocationData> _locationDict;


    public List<LocationCutsceneData> cutsceneData;
    public Dictionary<string, LocationCutsceneData> _cutsceneDict;


    public List<FullscreenImageData> fullscreenImageData;
    public Dictionary<string, FullscreenImageData> _fullscreenImageDict;

    public List<MiniCGData> miniCGData;
    public Dictionary<string, MiniCGData> _miniCGDict;


    public List<ItemData> itemData;
    public Dictionary<string, ItemData> _itemDataDict;


    public List<DialogueEffectData> effectData;
    public Dictionary<string, DialogueEffectData> _effectDataDict;


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Initialize()
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public string GetStoryJSON(string id)
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ActorData GetActor(string id)
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public LocationData GetLocation(string id)
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public LocationCutsceneData GetCutscene(string id)
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public FullscreenImageData GetFullscreenImage(string id)
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public MiniCGData GetMiniCG(string id)
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ItemData GetItemData(string id)
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public DialogueEffectData GetEffectData(string id)
    {
        throw null;
    }

    // The dialogue of that ID, as a node a dialogue push plays.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public DialogueNode GetDialogue(string id)
    {
        return new DialogueNode { id = id };
    }
}
