/*
 * Prefabs shared by gameplay code that a scene hands over once (rocket explosions and the like).
 */
using UnityEngine;

public class ResourceReferences : MonoBehaviour
{
    public static ResourceReferences instance;
    public GameObject trashRocketExplosion;

    public void Awake()
    {
        instance = this;
    }
}
