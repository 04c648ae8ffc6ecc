/*
 * One face of a card drawn into a render texture, which the item showcase shows for the card.
 */
using UnityEngine;

public class CardRenderTexture : ScriptableObject
{
    public RenderTexture renderTexture;

    public RenderTexture GetRenderTexture()
    {
        return renderTexture;
    }
}
