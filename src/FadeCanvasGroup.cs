/*
 * Fades a CanvasGroup between fully hidden and fully visible. SetVisible fixes the endpoints and
 * restarts the timer, and Update then eases alpha until easeTime has passed.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class FadeCanvasGroup : MonoBehaviour
{
    public CanvasGroup canvasGroup;

    public float m_endVisibility;
    public float m_startVisiblity;
    public bool m_animating;
    public float m_timer;
    public float easeTime;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetAlpha(float alpha)
    {
        canvasGroup.alpha = alpha;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        if(m_animating)
        {
            m_timer += Time.deltaTime;
            // Strictly greater, and the last frame writes the exact end alpha.
            if(m_timer > easeTime)
            {
                m_animating = false;
                SetAlpha(m_endVisibility);
            }
            else
            {
                // Quadratic ease-out: halfway through easeTime, alpha has covered 1 − 0.5² = 0.75
                // of the change.
                SetAlpha(m_startVisiblity + (m_endVisibility - m_startVisiblity) * (1 - Mathf.Pow(1 - m_timer / easeTime, 2)));
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetVisible(bool visible, bool animate)
    {
        m_animating = animate;

        m_endVisibility = visible ? 1 : 0;
        // The start is always the opposite extreme, so a fade begins from 0 or 1 whatever the
        // current alpha is.
        m_startVisiblity = visible ? 0 : 1;

        if (!animate)
            SetAlpha(m_endVisibility);
        else
            SetAlpha(m_startVisiblity);

        // With animate false, Update does nothing further because m_animating is false.
        m_timer = 0;
    }
}
