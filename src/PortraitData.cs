/*
 * A serializable pairing of an emotion with a portrait sprite and its flipped version.
 */
using System;
using UnityEngine;

[Serializable]
public class PortraitData {
    public Emotion emotionRef;
    public Sprite portraitSprite;
    public Sprite portraitSpriteFlipped;
}
