/*
 * A serializable pairing of an Ink JSON text asset with the ID it is known by.
 */
using System;
using UnityEngine;

[Serializable]
public class StoryAsset {
    [Tooltip("JSON file produced by Ink")]
    public TextAsset asset;
    [Tooltip("ID is case-insensitive. Gets converted to uppercase in game")]
    public string ID;
}
