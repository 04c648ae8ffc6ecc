using UnityEngine;

public class BoostTrigger : MonoBehaviour
{
    public void Start()
    {
    }
}
