// Stand-in for UnityStandardAssets.ImageEffects.Antialiasing (Standard Assets image effect): a camera component that draws nothing.
namespace UnityStandardAssets.ImageEffects
{
    public class Antialiasing : UnityEngine.MonoBehaviour { }
}
