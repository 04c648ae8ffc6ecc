/*
 * An asset that pairs an image ID string with its sprite.
 */
using UnityEngine;

[CreateAssetMenu]
public class MiniCGData : ScriptableObject {
    public string imageID;
    public Sprite imageSprite;
}
