// Stand-in for HeightFogGlobal (Atmospheric Height Fog asset): the global fog component; keeps the fog material it is given.
using UnityEngine;

public class HeightFogGlobal : MonoBehaviour
{
    public Material heightFog;
}
