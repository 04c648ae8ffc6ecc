using UnityEngine;

public class GhostExplosion : MonoBehaviour
{
}
