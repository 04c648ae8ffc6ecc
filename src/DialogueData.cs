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
        _actorDict = new Dictionary<string, ActorData>();
        foreach (ActorData actor in actorData) _actorDict[actor.ID] = actor;
        _storyDict = new Dictionary<string, TextAsset>();
        foreach (StoryAsset story in storyAssets) _storyDict[story.ID.ToUpperInvariant()] = story.asset;
        _locationDict = new Dictionary<string, LocationData>();
        foreach (LocationData location in locationData) _locationDict[location.locationID] = location;
        _cutsceneDict = new Dictionary<string, LocationCutsceneData>();
        foreach (LocationCutsceneData cutscene in cutsceneData) _cutsceneDict[cutscene.cutsceneID] = cutscene;
        _fullscreenImageDict = new Dictionary<string, FullscreenImageData>();
        foreach (FullscreenImageData image in fullscreenImageData) _fullscreenImageDict[image.imageID] = image;
        _miniCGDict = new Dictionary<string, MiniCGData>();
        foreach (MiniCGData miniCG in miniCGData) _miniCGDict[miniCG.imageID] = miniCG;
        _itemDataDict = new Dictionary<string, ItemData>();
        foreach (ItemData item in itemData) _itemDataDict[item.id] = item;
        _effectDataDict = new Dictionary<string, DialogueEffectData>();
        foreach (DialogueEffectData effect in effectData) _effectDataDict[effect.effectID] = effect;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public string GetStoryJSON(string id)
    {
        return _storyDict[id.ToUpperInvariant()].text;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ActorData GetActor(string id)
    {
        return _actorDict[id];
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public LocationData GetLocation(string id)
    {
        return _locationDict[id];
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public LocationCutsceneData GetCutscene(string id)
    {
        return _cutsceneDict[id];
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public FullscreenImageData GetFullscreenImage(string id)
    {
        return _fullscreenImageDict[id];
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public MiniCGData GetMiniCG(string id)
    {
        return _miniCGDict[id];
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ItemData GetItemData(string id)
    {
        return _itemDataDict[id];
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public DialogueEffectData GetEffectData(string id)
    {
        return _effectDataDict[id];
    }

    // The dialogue of that ID, as a node a dialogue push plays.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public DialogueNode GetDialogue(string id)
    {
        return new DialogueNode { id = id };
    }
}
