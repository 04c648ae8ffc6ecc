/*
 * The alert light on screen; testingMode and doTheBlink force it on for tests.
 */
using UnityEngine;

public class cg_Alert : MonoBehaviour
{
    public static cg_Alert instance;
    public bool testingMode;
    public bool doTheBlink;

    public void Awake() { instance = this; }
}
