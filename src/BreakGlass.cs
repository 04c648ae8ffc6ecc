using UnityEngine;

public class BreakGlass : MonoBehaviour
{
    public BreakablePlatform platform;

    // The player stepping onto the glass mounts its platform, which breaks under them
    public void OnTriggerEnter(Collider other)
    {
        MechController mech = other.GetComponentInParent<MechController>();
        if (mech != null && platform != null)
            platform.OnPlayerMount();
    }
}
