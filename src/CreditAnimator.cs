/*
 * Plays a credits row's animations: TurnAnimationOn starts the animator state named after the
 * AnimationType.
 */
using UnityEngine;

public class CreditAnimator : MonoBehaviour
{
    public Animator animator;

    public void TurnAnimationOn(AnimationType type)
    {
        animator.Play(type.ToString(), 0, 0);
    }
}
