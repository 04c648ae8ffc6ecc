/*
 * Runs the screen transitions; says whether a transition blacks out the location backgrounds.
 */
using UnityEngine;

public class TransitionManager : MonoBehaviour
{
    public static TransitionManager InstanceOrNull;

    public bool pushLocationBlackout = true;

    private void Awake()
    {
        InstanceOrNull = this;
    }

    public bool PushLocationBlackoutOnTransition()
    {
        return pushLocationBlackout;
    }
}
