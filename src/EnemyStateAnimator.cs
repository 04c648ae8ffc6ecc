/*
 * Drives an enemy's animator by named states switched on and off.
 */
using UnityEngine;

public class EnemyStateAnimator : MonoBehaviour
{
    public Animator _animator;

    public void ToggleState(string stateName, bool on)
    {
        if (_animator == null)
        {
            _animator = GetComponentInChildren<Animator>();
        }
        if (_animator != null)
        {
            _animator.SetBool(stateName, on);
        }
    }
}
