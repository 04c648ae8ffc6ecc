/*
 * A serializable pairing of a file name with the player save data it holds.
 */
using System;
using UnityEngine;

[Serializable]
public class SaveFile {
    public string fileName;
    public PlayerSaveData data;
}
