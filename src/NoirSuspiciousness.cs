/*
 * How suspicious a character is; anything but unaware (0) keeps tripwires from locking on.
 */
using UnityEngine;

public class NoirSuspiciousness : MonoBehaviour
{
    public int SuspiciousState;
}
