using UnityEngine;

public class BreakGlass : MonoBehaviour
{
    public BreakablePlatform platform;
}
