/*
 * Holds a renderer, box and ribbon materials and an actor for a gift box, with no behaviour of its
 * own.
 */
using UnityEngine;

public class CollectibleGiftBox : MonoBehaviour
{
    public Renderer _renderer;

    public Material _boxMat;

    public Material _ribbonMat;

    public ActorData _currentActor;
}
