// Stand-in for AmplifyOcclusionEffect (Amplify Occlusion asset): the camera ambient-occlusion component; draws nothing.
using UnityEngine;

public class AmplifyOcclusionEffect : MonoBehaviour { }
