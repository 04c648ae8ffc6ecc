/*
 * A serializable bundle of sprites, two position offsets and a frame scale that together describe
 * one dialogue cut-in mask.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuScreenDialogueCutInMask {
    public Sprite cutInMaskFrame;
    public Sprite cutInMaskBG;
    public Sprite imageMaskSprite;
    public Sprite shadowSprite;

    public Vector3 cutInOffsetPosition;
    public Vector3 cutInFrameOffsetPosition;

    public float cutInFrameScale;
}
