using System;
using UnityEngine;

[Serializable]
public class MenuScreenDialogueCutInMask {
    public Sprite cutInMaskFrame;
    public Sprite cutInMaskBG;

    public Vector3 cutInOffsetPosition;
    public Vector3 cutInFrameOffsetPosition;

    public float cutInFrameScale;
}
