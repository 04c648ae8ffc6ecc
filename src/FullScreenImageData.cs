/*
 * Asset describing a full-screen image made of a background and two layers. Each layer has a
 * sprite and an eased animation from a start position and scale to an end position and scale. The
 * asset also sets the timing and an optional overlay.
 */
using UnityEngine;

[CreateAssetMenu()]
public class FullscreenImageData : ScriptableObject
{
    public string imageID;

    public CGLayer layerBG;
    public CGLayer layer1;
    public CGLayer layer2;

    public float animationTime;
    public float fadeTimeOverride;

    public OverlayType overlay;

    [System.Serializable]
    public class CGLayer
    {
        public Sprite imageSprite;

        [Header("Animation")]
        public TorvaBexEasing.EaseType easeType;
        public Vector2 startPosition;
        public Vector2 endPosition;
        public float startScale;
        public float endScale;

        // The layer at rest: its start placement, turn, and the asset whose sprite it shows.
        public Vector2 position => startPosition;
        public Vector2 scale => new Vector2(startScale, startScale);
        public float baseRotationZ;
        public string fullscreenImageAssetName = "";
    }

    public enum OverlayType
    {
        /// <summary>
        /// Enum values are stored by number, so renumbering Waves would change existing assets.
        /// </summary>
        None = 0,
        Waves = 10,
    }
}
